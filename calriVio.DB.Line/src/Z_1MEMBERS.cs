/*
 * Row shape for a two-column table of non-nullable integers, with no Z_PK column.
 */
namespace calriVio.DB.Line.Entity
{
    public class Z_1MEMBERS
    {
        public Z_1MEMBERS()
        {
        }

        public int Z_1CHATS { get; set; }
        public int Z_12MEMBERS { get; set; }
    }
}
