/*
 * Holds the protobuf-net message types for the partner table. Partners is the root, with a version
 * and a repeated list of PartnerConfig entries. Each PartnerConfig carries float stats and its own
 * repeated list of Skill, and each Skill holds a repeated list of Property key/value pairs. This
 * Skill is a separate type from HeroSkillsConfig.Skill, though both declare the contract name
 * "Skill". All four classes are IExtensible, so undeclared fields survive a read and write. Inside
 * this namespace, the name PartnerConfig means the class, so outside code writes
 * PartnerConfig.PartnerConfig.
 */
namespace PartnerConfig
{
        /// <summary>
        /// Root message; it declares tags 1 and 3 only, so a field 2 in the input goes to the
        /// extension object.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"Partners")]
  [global::System.Serializable]
    public class Partners : global::ProtoBuf.IExtensible
    {
        public Partners() {}
        
        private string _version;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// The list is read-only, so the serializer appends each partner to this instance rather
        /// than replacing the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PartnerConfig> _partnerConfig = new global::System.Collections.Generic.List<PartnerConfig>();
        [global::ProtoBuf.ProtoMember(3, Name=@"partnerConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PartnerConfig> partnerConfig
        {
            get { return _partnerConfig; }
        }
  
        /// <summary>
        /// Created only when GetExtensionObject is called with createIfMissing true; it stores
        /// undeclared fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// One partner row: a required id, an optional name, eight optional floats in tags 3 to 10, and
  /// skills in tag 11.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PartnerConfig")]
  [global::System.Serializable]
    public class PartnerConfig : global::ProtoBuf.IExtensible
    {
        public PartnerConfig() {}
        
        private string _id;
        /// <summary>
        /// Tag 1 is the only required member of the row.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// DefaultValue matches the initializer, so an empty name is not written and reads back as
        /// "".
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Each float from tag 3 to tag 10 is written as four fixed bytes and defaults to 0; a
        /// value of 0 is left out when writing, and reading it back gives 0 again, so the round
        /// trip keeps the same value.
        /// </summary>
        private float _startPrice = default(float);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"startPrice", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float startPrice
        {
            get { return _startPrice; }
            set { _startPrice = value; }
        }
        /// <summary>
        /// Same float encoding and default of 0 as startPrice.
        /// </summary>
        private float _startDPS = default(float);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"startDPS", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float startDPS
        {
            get { return _startDPS; }
            set { _startDPS = value; }
        }
        /// <summary>
        /// Same float encoding and default of 0 as startPrice.
        /// </summary>
        private float _attackInterval = default(float);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"attackInterval", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float attackInterval
        {
            get { return _attackInterval; }
            set { _attackInterval = value; }
        }
        /// <summary>
        /// Same float encoding and default of 0 as startPrice.
        /// </summary>
        private float _critChance = default(float);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"critChance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float critChance
        {
            get { return _critChance; }
            set { _critChance = value; }
        }
        /// <summary>
        /// Same float encoding and default of 0 as startPrice.
        /// </summary>
        private float _critMagn = default(float);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"critMagn", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float critMagn
        {
            get { return _critMagn; }
            set { _critMagn = value; }
        }
        /// <summary>
        /// Same float encoding and default of 0 as startPrice.
        /// </summary>
        private float _deathChance = default(float);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"deathChance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float deathChance
        {
            get { return _deathChance; }
            set { _deathChance = value; }
        }
        /// <summary>
        /// Same float encoding and default of 0 as startPrice.
        /// </summary>
        private float _reviveTime = default(float);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"reviveTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float reviveTime
        {
            get { return _reviveTime; }
            set { _reviveTime = value; }
        }
        /// <summary>
        /// Tag 10 is the last float of the row; like the others, a value of 0 is not written.
        /// </summary>
        private float _revivePrice = default(float);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"revivePrice", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float revivePrice
        {
            get { return _revivePrice; }
            set { _revivePrice = value; }
        }
        /// <summary>
        /// Skills nested in the partner row; entries are appended in the order they arrive, and the
        /// list is never replaced.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Skill> _skills = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(11, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> skills
        {
            get { return _skills; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// A partner skill: the same first five tags as the hero skill, with the field named openLevel,
  /// followed by a list of properties in tag 6 instead of individual stat fields.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Skill")]
  [global::System.Serializable]
    public class Skill : global::ProtoBuf.IExtensible
    {
        public Skill() {}
        
        private string _id;
        /// <summary>
        /// Tag 1 is the only required member of a skill.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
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
        /// TwosComplement stores the int as a plain varint; 0 equals the default and is not
        /// written.
        /// </summary>
        private int _openLevel = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"openLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int openLevel
        {
            get { return _openLevel; }
            set { _openLevel = value; }
        }
        private string _icon = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        /// <summary>
        /// Each entry is an open-ended key/value pair, so a skill can carry any number of named
        /// values; duplicate keys are kept as separate entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Property> _prop = new global::System.Collections.Generic.List<Property>();
        [global::ProtoBuf.ProtoMember(6, Name=@"prop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Property> prop
        {
            get { return _prop; }
        }
  
        /// <summary>
        /// Holds undeclared fields of a skill so they can be written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// A single named value for a partner skill.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Property")]
  [global::System.Serializable]
    public class Property : global::ProtoBuf.IExtensible
    {
        public Property() {}
        
        private string _key;
        /// <summary>
        /// The key is required and has no default, so a new Property holds null here until a key is
        /// set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        private float _value = default(float);
        /// <summary>
        /// Written as four fixed bytes; 0 is left out when writing and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float value
        {
            get { return _value; }
            set { _value = value; }
        }
  
        /// <summary>
        /// Holds undeclared fields of a property so they can be written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
