namespace Core.Google.Model.AccountData.Contact.Components
{
	/// <summary>
	/// Date parts default to 0 when absent; year 1990, month 5, day 7 prints "1990/5/7".
	/// </summary>
	public class Date
	{
		public int year { get; set; }
		public int month { get; set; }
		public int day { get; set; }

		public override string ToString()
		{
			return $"{year}/{month}/{day}";
		}
	}
}
