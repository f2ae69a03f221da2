// Stand-in for the Rewired input library (not the real library): the Rewired.Data and Rewired.Platforms namespaces.
using System.Collections.Generic;

namespace Rewired.Data
{
    /// <summary>The input setup the host gives through ReInput.Define*: actions, behaviors, categories, layouts and default maps.</summary>
    public class UserData
    {
        public class DefaultMap
        {
            public int playerId;
            public ControllerMap map;
        }

        public readonly List<InputAction> actions = new List<InputAction>();
        public readonly List<InputBehavior> behaviors = new List<InputBehavior>();
        public readonly List<InputMapCategory> mapCategories = new List<InputMapCategory>();
        public readonly List<InputLayout> layouts = new List<InputLayout>();
        public readonly List<DefaultMap> defaultMaps = new List<DefaultMap>();
    }
}

namespace Rewired.Platforms
{
    public enum Platform { }
}
