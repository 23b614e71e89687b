/*
 * Wraps a list of album entries under the JSON key albums.
 */
using System.Collections.Generic;

namespace Core.Google.Data.Model.photo
{
    public class Albums
    {
        public List<AlbumsItem> albums { get; set; }
    }
}
