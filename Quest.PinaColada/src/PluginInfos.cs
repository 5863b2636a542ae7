/*
 * Typed list of PluginInfo objects over a private ArrayList, shaped for XmlSerializer, which
 * writes an ICollection type by reading each item through the int indexer and rebuilds it by
 * calling Add for each element it reads.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;

namespace Quest.PinaColada
{
	public class PluginInfos : ICollection
	{
		[XmlElement("Plugin", typeof(PluginInfo))]
		private System.Collections.ArrayList m_PluginInfoList = new ArrayList();

		public IEnumerator GetEnumerator() 
		{ 
			return m_PluginInfoList.GetEnumerator(); 
		}

		[XmlIgnore]
		public bool IsSynchronized
		{ 
			get
			{
				return m_PluginInfoList.IsSynchronized;
			}
		}

		[XmlIgnore]
		public int Count
		{
			get
			{
				return m_PluginInfoList.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			m_PluginInfoList.CopyTo(array, index);
		}

		[XmlIgnore]
		public Object SyncRoot
		{
			get
			{
				return m_PluginInfoList.SyncRoot;
			}
		}

		[XmlIgnore]
		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_PluginInfoList.IsReadOnly; 
			}
		}

		[XmlIgnore]
		public PluginInfo this[int index] 
		{ 
			get
			{
				return (PluginInfo)m_PluginInfoList[index] ;
			}
			// The setter discards its value, so replacing an entry takes RemoveAt followed by
			// Insert.
			set
			{
			}
		} 

		public void RemoveAt(int index)
		{
			m_PluginInfoList.RemoveAt(index);
		}


		public void Insert(int index, PluginInfo pluginInfo)
		{
			m_PluginInfoList.Insert(index, pluginInfo);
		}



		public void Remove(PluginInfo pluginInfo)
		{
			m_PluginInfoList.Remove(pluginInfo);
		}

		public bool Contains(PluginInfo pluginInfo)
		{
			return m_PluginInfoList.Contains(pluginInfo);
		}

		public void Clear() 
		{ 
			m_PluginInfoList.Clear(); 
		}

		public int IndexOf(PluginInfo pluginInfo) 
		{ 
			return m_PluginInfoList.IndexOf(pluginInfo); 
		}

		/// <summary>
		/// XmlSerializer calls this Add for each entry it reads back while loading.
		/// </summary>
		public int Add(PluginInfo pluginInfo) 
		{ 
			return m_PluginInfoList.Add(pluginInfo); 
		}

		[XmlIgnore]
		public bool IsFixedSize
		{ 
			get 
			{ 
				return m_PluginInfoList.IsFixedSize; 
			}
		} 

		/// <summary>
		/// The public parameterless constructor lets XmlSerializer create the collection when
		/// loading.
		/// </summary>
		public PluginInfos()
		{
			
		}
	}
}
