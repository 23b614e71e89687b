namespace Core.Google.Data.Model.photo
{
    public class AlbumsItem
    {
        public string id { get; set; }
        public string title { get; set; }
        public string mediaItemsCount { get; set; }
    }
}
