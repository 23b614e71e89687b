/*
 * Common abstract base that marks a class as an export model.
 */
namespace Service.Export.Model
{
    public abstract class EModelBase
    {
        protected EModelBase()
        {
        }
    }
}
