/*
 * Holds the protobuf-net message types for the hero skill table. HeroSkills is the root: a
 * required version string and a repeated list of Skill entries. Each Skill has a required id and
 * optional text, integer and float fields, followed by a repeated list of price values. Each
 * optional field starts at its declared default, either "" or 0, so a field absent from the input
 * keeps that value after reading. Both classes implement IExtensible, so fields whose numbers they
 * do not declare are kept instead of being dropped.
 */
namespace HeroSkillsConfig
{
        /// <summary>
        /// Root message; protobuf-net fills an instance from a stream through the members tagged 1
        /// and 2.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"HeroSkills")]
  [global::System.Serializable]
    public class HeroSkills : global::ProtoBuf.IExtensible
    {
        public HeroSkills() {}
        
        private string _version;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// The list is read-only and exposed by a getter with no setter, so the serializer adds
        /// each incoming skill to this same instance; reading into an object that already has
        /// entries appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Skill> _skills = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(2, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> skills
        {
            get { return _skills; }
        }
  
        /// <summary>
        /// Created only when GetExtensionObject asks for it with createIfMissing true; it holds any
        /// field numbers that this class does not declare, so they can be written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// One row of the skill table, in field order 1 to 11.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Skill")]
  [global::System.Serializable]
    public class Skill : global::ProtoBuf.IExtensible
    {
        public Skill() {}
        
        private string _id;
        /// <summary>
        /// Tag 1 is the only required member here; every other scalar is optional and has a
        /// default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// An optional string whose DefaultValue matches its initializer, so a name equal to "" is
        /// not written and reads back as "".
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
        /// TwosComplement stores the int as a plain varint, so small positive values take few
        /// bytes, while a negative value takes ten.
        /// </summary>
        private int _openlevel = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"openlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int openlevel
        {
            get { return _openlevel; }
            set { _openlevel = value; }
        }
        private string _icon = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        private string _property = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"property", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string property
        {
            get { return _property; }
            set { _property = value; }
        }
        private int _cd = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cd
        {
            get { return _cd; }
            set { _cd = value; }
        }
        private int _time = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// FixedSize writes the float as four bytes, whatever its value; a value of 0 equals the
        /// default and is not written.
        /// </summary>
        private float _startProperty = default(float);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"startProperty", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float startProperty
        {
            get { return _startProperty; }
            set { _startProperty = value; }
        }
        private float _upleveladd = default(float);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"upleveladd", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float upleveladd
        {
            get { return _upleveladd; }
            set { _upleveladd = value; }
        }
        /// <summary>
        /// A repeated field without IsPacked, so every element goes out with its own tag, and
        /// incoming values are added to the existing list in the order they arrive.
        /// </summary>
        private readonly global::System.Collections.Generic.List<double> _price = new global::System.Collections.Generic.List<double>();
        [global::ProtoBuf.ProtoMember(11, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<double> price
        {
            get { return _price; }
        }
  
        /// <summary>
        /// Holds unknown fields, the same way as on HeroSkills.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
