namespace Quest.PinaColada {
	/// <summary>
	/// Summary description for SecureObject.
	/// </summary>
	public class SecureObject
	{
		/// <summary>
		/// Holds any value by reference without copying or checking it; callers read and replace it
		/// through Value.
		/// </summary>
		private object m_Value;

		public SecureObject(object value) {
			m_Value = value;
		}

		public object Value { 
			get { return m_Value; } 
			set { m_Value = value; }
	}
	}
}
