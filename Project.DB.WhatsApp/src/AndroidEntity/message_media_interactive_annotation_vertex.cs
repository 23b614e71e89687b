/*
 * Holds one point: a required _id, an optional annotation row id, x and y as nullable doubles, and
 * an optional sort_order, each behind a plain get/set property.
 */
namespace Project.DB.WhatsApp.AndroidEntity
{
    /// <summary>
    /// __Id
    /// </summary>
    public class message_media_interactive_annotation_vertex
    {
        public message_media_interactive_annotation_vertex()
        {
        }

        private long __id;
        /// <summary>
        /// __Id
        /// </summary>
        public long _id
        {
            get { return __id; }
            set { __id = value; }
        }

        /// <summary>
        /// A nullable long; nothing here requires it to match any annotation instance.
        /// </summary>
        private long? _message_media_interactive_annotation_row_id;
        /// <summary>
        /// Message_Media_Interactive_Annotation_Row_Id
        /// </summary>
        public long? message_media_interactive_annotation_row_id
        {
            get { return _message_media_interactive_annotation_row_id; }
            set { _message_media_interactive_annotation_row_id = value; }
        }

        /// <summary>
        /// x and y are independent, so a point may have x set and y null. No range is applied, so
        /// -1.5 or 1000.0 are kept.
        /// </summary>
        private double? _x;
        /// <summary>
        /// X
        /// </summary>
        public double? x
        {
            get { return _x; }
            set { _x = value; }
        }

        private double? _y;
        /// <summary>
        /// Y
        /// </summary>
        public double? y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Only stored; putting vertices in order by it is up to the code that reads them.
        /// </summary>
        private long? _sort_order;
        /// <summary>
        /// Sort_Order
        /// </summary>
        public long? sort_order
        {
            get { return _sort_order; }
            set { _sort_order = value; }
        }
    }
}
