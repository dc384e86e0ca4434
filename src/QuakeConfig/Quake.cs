/*
 * Protobuf-net message classes for the quake config: a QuakeConfig root holds Quake entries, each
 * Quake holds Skill entries, and each Skill holds Property entries. The ProtoMember numbers, not
 * the property names, identify fields in the binary data. Lists are created with their object and
 * filled in place by the deserializer, and scalars keep their initializers when absent. Each class
 * keeps unrecognised fields in its extension object.
 */
namespace QuakeConfig
{
        /// <summary>
        /// Quake config root: a required version, the quake list and the draw prices (the price of
        /// the first, second, ... quake drawn).
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"QuakeConfig")]
  [global::System.Serializable]
    public class QuakeConfig : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The deserializer creates each message through this parameterless constructor before
        /// setting its fields.
        /// </summary>
        public QuakeConfig() {}
        
        private string _version;
        /// <summary>
        /// Stored values are matched to members by these numbers, so renumbering or retyping a
        /// member breaks reading of existing config data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// The readonly list exists from construction, so quakeList is never null and is empty when
        /// the data has no quakes; protobuf-net adds entries through the getter, so no setter is
        /// needed.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Quake> _quakeList = new global::System.Collections.Generic.List<Quake>();
        [global::ProtoBuf.ProtoMember(2, Name=@"quakeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Quake> quakeList
        {
            get { return _quakeList; }
        }
        private readonly global::System.Collections.Generic.List<int> _getPrice = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Prices are stored as int, so a price above 2,147,483,647 cannot be held here even though
        /// QuakeCommand handles prices as long.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"getPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> getPrice
        {
            get { return _getPrice; }
        }
  
        /// <summary>
        /// Holds fields whose numbers this class does not declare, so they survive a read followed
        /// by a write; it stays null until first needed.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extensible.GetExtensionObject creates the store through the ref only when
        /// createIfMissing is true; otherwise it can return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// One quake: its skills and the quakebit price of each level-up (uplevelPrice[level - 1]).
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Quake")]
  [global::System.Serializable]
    public class Quake : global::ProtoBuf.IExtensible
    {
        public Quake() {}
        
        private string _id;
        /// <summary>
        /// id is required and has no initializer, so it stays null until deserialized.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// The initializer matches DefaultValue(""). Protobuf-net skips writing a value equal to
        /// the declared default, and an absent field leaves the initializer in place, so name reads
        /// back as empty rather than null.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _description = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// Defaults to 0 when absent; QuakeCommand bounds upgrades by the length of uplevelPrice
        /// and does not read this value.
        /// </summary>
        private int _max_level = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"max_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int max_level
        {
            get { return _max_level; }
            set { _max_level = value; }
        }
        private readonly global::System.Collections.Generic.List<Skill> _skill = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(5, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> skill
        {
            get { return _skill; }
        }
        /// <summary>
        /// QuakeCommand charges uplevelPrice[level - 1]: a level 1 quake pays entry 0 to reach
        /// level 2, and with four entries level 5 is the highest reachable.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _uplevelPrice = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(6, Name=@"uplevelPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> uplevelPrice
        {
            get { return _uplevelPrice; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// A quake skill: name holds {n} for the current value, prop its buffs.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Skill")]
  [global::System.Serializable]
    public class Skill : global::ProtoBuf.IExtensible
    {
        public Skill() {}
        
        private string _name = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Never null; a skill with no buffs has an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Property> _prop = new global::System.Collections.Generic.List<Property>();
        [global::ProtoBuf.ProtoMember(2, Name=@"prop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Property> prop
        {
            get { return _prop; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// A buff key with its level-1 value and the amount added per level, both in percent.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Property")]
  [global::System.Serializable]
    public class Property : global::ProtoBuf.IExtensible
    {
        public Property() {}
        
        /// <summary>
        /// key is this message's only required field; value and upvalue fall back to 0 when absent.
        /// </summary>
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        private float _value = default(float);
        /// <summary>
        /// FixedSize writes each float as four bytes, the standard protobuf encoding for floats.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float value
        {
            get { return _value; }
            set { _value = value; }
        }
        private float _upvalue = default(float);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"upvalue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float upvalue
        {
            get { return _upvalue; }
            set { _upvalue = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
