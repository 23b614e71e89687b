/*
 * Choice of property-list format: automatic detection, binary, or XML.
 */
using Utilities.Exceptions;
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
