using System.Windows.Controls;

namespace Module.DeviceVerify.View
{
    public partial class ModuleIntroduceView : UserControl
    {
        public ModuleIntroduceView()
        {
            InitializeComponent();
        }
    }
}
