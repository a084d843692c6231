/*
 * Holds one container's settings for a widget, read from a parsed JSON object.
 */
using System;
using System.Collections.Generic;
using Frame.FeatureConfig;

namespace Frame.Widgets
{
    public class WidgetConfiguration : IWidgetConfiguration
    {
        private int _weight;
        private int _position;
        private string _containerID;
        private IWidget _widget;
        private string _object;
        private bool _enabled;

        public void Init(IDictionary<string, object> parsedJsonObject, IWidget widget)
        {
            // Weight, Position, ContainerID, Object and Enabled are all required, and a missing
            // key throws KeyNotFoundException. Numbers go through ToString and int.Parse, so 2
            // works but 2.5 throws FormatException. Enabled accepts a boolean or text such as
            // "true".
            _weight = int.Parse(parsedJsonObject["Weight"].ToString());
            _position = int.Parse(parsedJsonObject["Position"].ToString());
            _containerID = parsedJsonObject["ContainerID"].ToString();
            _object = parsedJsonObject["Object"].ToString();
            _enabled = Convert.ToBoolean(parsedJsonObject["Enabled"]) == true;
            _widget = widget;
        }
        
        public string ContainerID => _containerID;
        public int Weight => _weight;
        public int Position => _position;
        public string WidgetObject => _object;
        public IWidget Widget => _widget;
        public bool Enabled => _enabled;
    }
}
