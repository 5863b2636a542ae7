/*
 * Holds the snap-in's string key/value settings and a dirty flag, and reads or writes them on a
 * COM stream for IPersistStream. Setting or removing a key marks the state dirty, and SetState
 * writes every entry and clears the flag.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Quest.MMC
{
	public class SnapinState
	{
		private Hashtable keys = new Hashtable();

		private bool dirty = false;

		public SnapinState()
		{
		}

		public bool IsDirty
		{
			get { return this.dirty; }
			set { this.dirty = value; }
		}

		public string this[string key]
		{
			get
			{
				if (this.keys.Contains(key))
					return (string)this.keys[key];
				else
					return null;
			}
			set
			{
				if (!this.keys.Contains(key))
					this.keys.Add(key, value);
				else
					this.keys[key] = value;

				this.IsDirty = true;
			}
		}

		public void RemoveKey(string key)
		{
			if (this.keys.Contains(key))
				this.keys.Remove(key);

			// Marks dirty even when the key was absent.
			this.IsDirty = true;
		}

		internal void GetState(ComIStream stream)
		{
			Hashtable loaded = new Hashtable();
			using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true))
			{
				// Format: an Int32 count, then for each entry a length-prefixed UTF-8 key, a bool,
				// and the value only when the bool is true.
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					string key = reader.ReadString();
					string value = reader.ReadBoolean() ? reader.ReadString() : null;
					loaded[key] = value;
				}
			}
			// The keys are swapped in only after the whole read succeeds; the dirty flag is left
			// unchanged.
			this.keys = loaded;
		}

		internal void SetState(ComIStream stream)
		{
			using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true))
			{
				writer.Write(this.keys.Count);
				foreach (DictionaryEntry entry in this.keys)
				{
					writer.Write((string)entry.Key);
					string value = entry.Value as string;
					writer.Write(value != null);
					if (value != null)
						writer.Write(value);
				}
				writer.Flush();
			}
			this.IsDirty = false;
		}
	}
}
