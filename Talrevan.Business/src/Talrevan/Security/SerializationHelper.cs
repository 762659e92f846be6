/*
 * Saves an object graph to a file with BinaryFormatter and reads it back; the graph's types must
 * be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Talrevan.Security
{
	/// <summary>
	/// Writes an object to a file and reads it back.
	/// </summary>
	public sealed class SerializationHelper
	{
		private SerializationHelper()
		{
		}

		public static void Serialize(object graph, string fileName)
		{
			// Creates any missing folders first, so fileName must include a folder part.
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			using (FileStream stream = File.Create(fileName))
				new BinaryFormatter().Serialize(stream, graph);
		}

		public static object Deserialize(string fileName)
		{
			using (FileStream stream = File.OpenRead(fileName))
				return new BinaryFormatter().Deserialize(stream);
		}
	}
}
