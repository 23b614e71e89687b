using Core.Google.Model.AccountData.Contact;
using System.Collections.Generic;

namespace Core.Google.Model.AccountData.RequestResult.Contact
{
	public class ContactQueryResult
	{
		#region public properties

		/// <summary>
		/// Never null, since the constructor creates the list and the setter is private.
		/// </summary>
		public List<ContactItem> Contacts { get; private set; }

		/// <summary>
		/// True once at least one contact has been added to the list.
		/// </summary>
		public bool HasItem => Contacts.Count > 0;
		#endregion public properties

		public ContactQueryResult()
		{
			this.Contacts = new List<ContactItem>();
		}
	}

	/// <summary>
	/// No members; the constructor does nothing.
	/// </summary>
	public class ContactAddResult
	{

		#region public properties

		#endregion public properties

		public ContactAddResult()
		{
		}
	}

	public class ContactModifyResult
	{

		#region public properties

		#endregion public properties

		public ContactModifyResult()
		{
		}
	}

	public class ContactDeleteResult
	{

		#region public properties

		#endregion public properties

		public ContactDeleteResult()
		{
		}
	}
}
