/*
 * Adapts a module parameter for the recovery pages. If the parameter is flagged as coming from the
 * extract module, a new Quick-function recovery parameter is built from its selected categories,
 * and the source's back event is forwarded to it. Otherwise the input is returned cast as a
 * RecoverModuleParameter, which is null if it is not one.
 */
using Module.Base.Model.DataDisplayed;
using Module.Base.Model.Parameter;
using Module.Recover.Model;
using Module.Recover.Model.Device;
using System.Collections.Generic;
using System.Text;

namespace Module.Recover.ViewModel.Analysis.Guide
{
    public class RecoverParameterBuilder
    {
        private ModuleParameterBase _moduleParameter;
        private RecoverModuleParameter _recoverModuleParameter;

        public RecoverModuleParameter Get(ModuleParameterBase ModuleParameter)
        {
            _moduleParameter = ModuleParameter;
            if (ModuleParameter.ExtendParameter != null && ModuleParameter.ExtendParameter.IsFromExtractModule)
            {
                _recoverModuleParameter = new RecoverModuleParameter()
                {
                    NavigationBarVM = ModuleParameter.NavigationBarVM,
                    IsFromExtractModule = true,
                    FuntionType = Enums.FunctionType.Quick,
                };
                // Removing before adding keeps a single subscription when Get is called more than
                // once with the same parameter.
                ModuleParameter.GoBackEvent -= AttactEventGoBackEvent;
                ModuleParameter.GoBackEvent += AttactEventGoBackEvent;
                List<DataCategoryBase> dp = ModuleParameter.ExtendParameter?.SelectedCategorys;
                List<DataCategoryBase> selectList = new List<DataCategoryBase>();
                // Copies each selected category as a new DataCategoryBase of the same item type,
                // so the recovery flow works on its own category objects.
                dp.ForEach(t => selectList.Add(new DataCategoryBase(t.ItemType, false)));

                StringBuilder Builder = new StringBuilder();
                foreach (var node in selectList)
                {
                    Builder.Append($"{node.CategoryType},");
                }
                // Joins the copies' CategoryType values with commas and drops the final comma, so
                // values A and B give "A,B".
                _recoverModuleParameter.TrackingSelectedCategoryString = Builder.ToString().Remove(Builder.Length - 1, 1);
                _recoverModuleParameter.DeviceRecoverParameter = new DeviceRecoverParameter()
                {
                    SelectedCategorys = selectList,
                    IsNeedReadData = true
                };
                return _recoverModuleParameter;
            }
            else
                return ModuleParameter as RecoverModuleParameter;
        }

        /// <summary>
        /// Forwards the source's back event to the most recently built recovery parameter, if there
        /// is one.
        /// </summary>
        private void AttactEventGoBackEvent()
        {
            _recoverModuleParameter?.OnGoBackEvent();
        }
        /// <summary>
        /// Detaches from the parameter last passed to Get. On the non-extract path, that parameter
        /// is the returned object itself.
        /// </summary>
        public void RemoveGoBackEvent()
        { 
            if(_moduleParameter !=null)
                _moduleParameter.GoBackEvent -= AttactEventGoBackEvent;
        }
    }

}
