namespace Core.Google.Model.AccountData.RequestParameter
{
	/// <summary>
	/// Empty class; none of the shown types derive from it.
	/// </summary>
	class ParameterBase
	{
	}
}
