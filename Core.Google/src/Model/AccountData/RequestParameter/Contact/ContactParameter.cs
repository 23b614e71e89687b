namespace Core.Google.Model.AccountData.RequestParameter.Contact
{
	public class ContactQueryParameter
	{

		#region public properties

		/// <summary>
		/// Defaults to 100 contacts per page unless set.
		/// </summary>
		public int PageSize { get; set; } = 100;

		/// <summary>
		/// Null requests the first page; pass ContactRoot.nextPageToken for later ones.
		/// </summary>
		public string PageToken { get; set; }
		#endregion public properties
	}

	
	/// <summary>
	/// No members; the constructor does nothing.
	/// </summary>
	public class ContactAddParameter
	{

		#region public properties

		#endregion public properties

		public ContactAddParameter()
		{
		}
	}

	public class ContactModifyParameter
	{

		#region public properties

		#endregion public properties

		public ContactModifyParameter()
		{
		}
	}

	public class ContactDeleteParameter
	{

		#region public properties

		#endregion public properties

		public ContactDeleteParameter()
		{
		}
	}
}
