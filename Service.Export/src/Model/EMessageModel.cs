/*
 * Wraps a chat and call detail record as an exportable model.
 */
using Service.Export.Model.SocailModel;

namespace Service.Export.Model
{
    public class EMessageModel: EModelBase
    {
        public SocialDetailModel SocialData { get; set; }
    }
}
