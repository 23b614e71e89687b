/*
 * Adds two settable values to JsBean, an integer offset and a string sign, with no logic.
 */
namespace calriVio.Service.WhatsApp.JavaBeanParse
{
    public class FieId : JsBean
    {
        /// <summary>
        /// 8
        /// </summary>
        public int offset { get; set; }

        /// <summary>
        /// long
        /// </summary>
        public string sign { get; set; }
    }
}
