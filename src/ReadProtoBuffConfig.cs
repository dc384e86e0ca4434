using System.IO;
using UnityEngine;

/// <summary>
/// Reads a protobuf config shipped as a TextAsset in Resources.
/// </summary>
public static class ReadProtoBuffConfig
{
	public static T ReadDataConfig<T>(string name)
	{
		TextAsset asset = Resources.Load(name, typeof(TextAsset)) as TextAsset;
		using (MemoryStream ms = new MemoryStream(asset.bytes))
		{
			return ProtoBuf.Serializer.Deserialize<T>(ms);
		}
	}
}
