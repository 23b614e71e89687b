using System.Collections.Generic;

namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Contact-level metadata, listing every source with etag and update time, unlike the per-field
	/// Metadata.
	/// </summary>
	public class MetadataItem
	{
		public List<SourcesItem> sources { get; set; }
		public string objectType { get; set; }
	}

	public class SourcesItem
	{
		public string type { get; set; }
		public string id { get; set; }
		public string etag { get; set; }
		public string updateTime { get; set; }
	}
}
