namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Per-field metadata that each component item carries; primary is held as a string here.
	/// </summary>
	public class Metadata
	{
		public string primary { get; set; }
		public Source source { get; set; }
	}

	public class Source
	{
		public string type { get; set; }
		public string id { get; set; }
	}

	/// <summary>
	/// Name parts of a contact, including phonetic and pre-joined display forms.
	/// </summary>
	public class NamesItem
	{
		public Metadata metadata { get; set; }
		public string displayName { get; set; }
		public string familyName { get; set; }
		public string givenName { get; set; }
		public string middleName { get; set; }
		public string honorificPrefix { get; set; }
		public string honorificSuffix { get; set; }
		public string phoneticFamilyName { get; set; }
		public string phoneticGivenName { get; set; }
		public string phoneticMiddleName { get; set; }
		public string displayNameLastFirst { get; set; }
		public string unstructuredName { get; set; }
	}
}
