using Utilities.Exceptions;
using PList;
using System.Xml;

namespace Utilities.Plist
{
	public enum plistType
	{
		Auto,
		Binary,
		Xml
	}
}
