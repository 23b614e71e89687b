using calriVio.DB.Line.Model;
using Project.Enums.SocialApp;

namespace Service.Export.Model.SocailModel
{
    public partial class SocialCallModel
    {
        /// <summary>
        /// A Line call record carries no direction, media or missed flag, so it keeps the default
        /// the other sources start from: an outgoing audio call.
        /// </summary>
        private CallEnum CheckCallType(LineCallModel line)
        {
            return CallEnum.Out_Audio;
        }
    }
}
