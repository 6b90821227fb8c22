/*
 * Initialize loads the XML file, and Build walks it recursively, filling two maps keyed by dotted
 * path name: the parsed items and the elements they came from. Reads look items up under one lock.
 * SetItemValueFromString parses the text into the item, writes the normalised text back to its
 * element and saves the whole file. It then calls a copy of that name's callbacks. Initialize
 * clears items and elements but not callbacks, so registrations survive a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;

namespace Torrozo.Core.RT.SCCore
{
    /// <summary>
    /// The settings of one XML file: nested &lt;configs name=".."&gt; groups holding
    /// &lt;config name=".." type=".." value=".." default=".." min=".." max=".."/&gt; items. A changed
    /// value is written back to the file and reported to the callbacks of its item.
    /// </summary>
    public class SystemConfigManager : Singleton<SystemConfigManager>
    {
        private readonly Dictionary<string, SCConfigItem> _items = new Dictionary<string, SCConfigItem>();
        /// <summary>
        /// Same keys as _items; the element whose value attribute is rewritten when its item
        /// changes.
        /// </summary>
        private readonly Dictionary<string, XmlElement> _elements = new Dictionary<string, XmlElement>();
        /// <summary>
        /// Keyed by name with no check that the item exists, so a callback may be registered before
        /// Initialize.
        /// </summary>
        private readonly Dictionary<string, List<Action<object>>> _callbacks = new Dictionary<string, List<Action<object>>>();
        private readonly object _locker = new object();
        private XmlDocument _doc;
        private string _file;

        public void Initialize(string file)
        {
            // A reload makes new item objects, so items handed out earlier keep their old values.
            lock (_locker)
            {
                _file = file;
                _doc = new XmlDocument();
                _doc.Load(file);
                _items.Clear();
                _elements.Clear();
                // The root's own name attribute never becomes part of a path.
                Build(_doc.DocumentElement, "");
            }
        }

        private void Build(XmlElement parent, string path)
        {
            foreach (XmlElement node in parent.ChildNodes.OfType<XmlElement>())
            {
                string name = node.GetAttribute("name");
                // For example, a configs element named "System" holding a config named
                // "IsSimulatorMode" gives "System.IsSimulatorMode"; each nested group adds its
                // name.
                string pathName = path.Length == 0 ? name : path + "." + name;
                // Every element not named configs is read as an item, whatever its tag.
                if (node.Name == "configs")
                {
                    Build(node, pathName);
                    continue;
                }

                var item = new SCConfigItem
                {
                    Name = name,
                    PathName = pathName,
                    Type = node.GetAttribute("type"),
                    Default = node.GetAttribute("default"),
                    Min = node.GetAttribute("min"),
                    Max = node.GetAttribute("max"),
                };
                // An absent value attribute, or one that does not parse, falls back to the
                // default. If the default does not parse either, the typed field keeps its zero
                // value.
                string value = node.HasAttribute("value") ? node.GetAttribute("value") : item.Default;
                if (!item.SetValueFromString(value))
                    item.SetValueFromString(item.Default);
                // A repeated path name replaces the earlier item and element.
                _items[pathName] = item;
                _elements[pathName] = node;
            }
        }

        public List<SCConfigItem> GetAllConfigs()
        {
            // The list is a copy, but the items in it are the shared objects.
            lock (_locker)
                return _items.Values.ToList();
        }

        public SCConfigItem GetConfigItem(string name)
        {
            lock (_locker)
                return _items.TryGetValue(name, out var item) ? item : null;
        }

        public object GetConfigValueAsObject(string name)
        {
            return GetConfigItem(name)?.Value;
        }

        public void RegisterValueChangedCallback(string name, Action<object> callback)
        {
            lock (_locker)
            {
                if (!_callbacks.ContainsKey(name))
                    _callbacks[name] = new List<Action<object>>();
                // Adding the same callback twice makes it run twice per change.
                _callbacks[name].Add(callback);
            }
        }

        /// <summary>
        /// Sets an item from text, saves the file and calls the item's callbacks with the new value
        /// when it changed. False when the item is missing or the text is not of its type.
        /// </summary>
        public bool SetItemValueFromString(string name, string text)
        {
            SCConfigItem item;
            List<Action<object>> callbacks;
            lock (_locker)
            {
                if (!_items.TryGetValue(name, out item))
                {
                    LOG.Write($"Setting {name} does not exist");
                    return false;
                }
                // Comparison is on invariant text: a Double at 1.5 set to "1.50" still reads
                // "1.5", so nothing is saved or called and the result is true.
                string old = item.ValueText;
                if (!item.SetValueFromString(text))
                {
                    LOG.Write($"Setting {name}: '{text}' is not a {item.Type} value");
                    return false;
                }
                if (old == item.ValueText)
                    return true;
                // The normalised text is written, not the text given.
                _elements[name].SetAttribute("value", item.ValueText);
                _doc.Save(_file);
                // The list is copied under the lock; the callbacks then run after it is released,
                // so a slow callback does not hold up other threads' reads and sets.
                callbacks = _callbacks.TryGetValue(name, out var list) ? list.ToList() : new List<Action<object>>();
            }
            foreach (var callback in callbacks)
            {
                try
                {
                    callback(item.Value);
                }
                catch (Exception ex)
                {
                    // A throwing callback is logged and the remaining ones still run.
                    LOG.Error($"Setting {name} callback error: {ex.Message}", ex);
                }
            }
            return true;
        }
    }
}
