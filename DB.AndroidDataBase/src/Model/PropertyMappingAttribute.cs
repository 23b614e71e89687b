/*
 * Attribute that tags a property with the database column name it matches.
 */
using System;
using System.ComponentModel;

namespace DB.AndroidDataBase.Model
{
    public class PropertyMappingAttribute : Attribute
    {
        [Description("Match Database Column Name")]
        [DefaultValue("")]
        public string MatchName { get; set; }
    }
}
