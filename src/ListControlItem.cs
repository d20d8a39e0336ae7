using System;

namespace LorvoTro
{
    /// <summary>
    /// A Name/Value pair edited in ListControlItemsDialog. Lists show it by its Name.
    /// </summary>
    [Serializable]
    public class ListControlItem
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
