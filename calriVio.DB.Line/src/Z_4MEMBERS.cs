/*
 * Row shape for a two-column table of non-nullable integers, with no Z_PK column.
 */
namespace calriVio.DB.Line.Entity
{
    public class Z_4MEMBERS
    {
        public Z_4MEMBERS()
        {
        }

        public int Z_4GROUPS { get; set; }
        public int Z_12MEMBERS1 { get; set; }
    }
}
