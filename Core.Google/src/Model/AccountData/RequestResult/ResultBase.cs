namespace Core.Google.Model.AccountData.RequestResult
{
	/// <summary>
	/// Empty class; none of the shown types derive from it.
	/// </summary>
	class ResultBase
	{
	}
}
