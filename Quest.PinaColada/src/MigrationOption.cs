/*
 * Describes one migration option with an ID and name, two flags, and a child option list that
 * starts empty, so options can form a tree; nothing here ties isComposite to whether Childs holds
 * any entries.
 */
using System;

namespace Quest.PinaColada
{
	public class MigrationOption
	{
		private String m_ID;
		private String m_Name;

		private bool m_isForConflictResolution;
		private bool m_isComposite;
		private MigrationOptions m_Childs = new MigrationOptions();

		public MigrationOption()
		{ 
		}
			
		public String ID
		{
			get
			{
				return m_ID ;
			}
			set
			{
				m_ID = value ; 
			}
		}

		public String Name
		{
			get
			{
				return m_Name ;
			}
			set
			{
				m_Name = value ; 
			}
		}

		public bool isComposite 
		{
			get
			{
				return m_isComposite ;
			}
			set
			{
				m_isComposite = value ; 
			}
		}

		public MigrationOptions Childs
		{
			get
			{
				return m_Childs ;
			}
			set
			{
				m_Childs = value ; 
			}
		}

		
		public bool isForConflictResolution
		{
			get
			{
				return m_isForConflictResolution ;
			}
			set
			{
				m_isForConflictResolution = value ; 
			}
		}

	}





}
