/*
 * Row shape for a two-column table of non-nullable integers, with no Z_PK column.
 */
namespace calriVio.DB.Line.Entity
{
    public class Z_8MEMBERS
    {
        public Z_8MEMBERS()
        {
        }

        public int Z_8MYHOMEGROUPS { get; set; }
        public int Z_12MEMBERS2 { get; set; }
    }
}
