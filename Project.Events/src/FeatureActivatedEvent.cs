/*
 * The event carries a list of feature strings, and the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Project.Events
{
    public class FeatureActivatedEvent : EventBase<FeatureActivatedInfo>
    {
    }
    public class FeatureActivatedInfo
    {
        public List<String> Features { get; set; } = new List<string>();
    }
}
