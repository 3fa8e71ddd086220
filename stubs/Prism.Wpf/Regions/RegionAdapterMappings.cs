// Stand-in for Prism 6 (Prism.Wpf): which region adapter serves which control type; a control
// uses the adapter of its nearest mapped base type.
using System;
using System.Collections.Generic;

namespace Prism.Regions
{
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            if (_mappings.ContainsKey(controlType))
                throw new InvalidOperationException($"Mapping with the given type is already registered: {controlType}");
            _mappings.Add(controlType, adapter);
        }

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
            {
                if (_mappings.TryGetValue(type, out var adapter))
                    return adapter;
            }
            throw new KeyNotFoundException($"No region adapter is registered for the type {controlType}.");
        }
    }
}
