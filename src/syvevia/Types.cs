namespace syvevia
{
    public enum VarType { String, Integer }

    public enum BluePrintType { Creature, Item, Placeable, Trigger }

    public enum EventType { OnDeath, OnPerception, OnHeartBeat, OnSpawn }

    /// <summary>
    /// A global item blueprint given by its resref and name, listed beside the toolset's own.
    /// </summary>
    public class GlobalPrints
    {
        public string ResRef { get; set; }
        public string Name { get; set; }
    }
}
