/*
 * Attribute that holds one string, set by its constructor and read through Value.
 */
using System;
namespace Utilities.Attributes
{
    public class StringValue : System.Attribute
    {
        public StringValue(string value)
        {
            Value = value; 
        }

        public string Value { get; }
    }
}
