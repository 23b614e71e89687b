using System;
using Module.Base.Activity.Model;
using Prism.Commands;
using Project.Enums.Control;

namespace Module.Base.Activity.View.FeatureDisplay
{
    /// <summary>
    /// A feature row of the limit dialog: a function the user may buy, or a product of an order
    /// with its activation state. BuyCommand hands the row's function to OnBuyEvent.
    /// </summary>
    public class FeatureModel : BaseFeature
    {
        private string featureName;
        private string stateStr;
        private string requestErrorStr;
        private bool _isRequesError;

        public event Action<FunctionModel> OnBuyEvent;

        public FeatureModel()
        {
            BuyCommand = new DelegateCommand(() => OnBuyEvent?.Invoke(Function));
        }

        public FeatureModel(FunctionModel function) : this()
        {
            Function = function;
        }

        public FunctionModel Function { get; }

        public DelegateCommand BuyCommand { get; }

        public string FeatureName
        {
            get => featureName;
            set => SetProperty(ref featureName, value);
        }

        public string StateStr
        {
            get => stateStr;
            set => SetProperty(ref stateStr, value);
        }

        public string RequestErrorStr
        {
            get => requestErrorStr;
            set => SetProperty(ref requestErrorStr, value);
        }

        public bool isRequesError
        {
            get => _isRequesError;
            set => SetProperty(ref _isRequesError, value);
        }

        /// <summary>
        /// Shown for a function with a few free uses; FreeTimes says how many remain.
        /// </summary>
        public bool isFreeTimeVisibility { get; set; }

        public string FreeTimes { get; set; }
    }
}
