using System;
using System.Collections.Generic;
using System.Text;

namespace WELLAVIO.TasksHandler.Utils
{
	/// <summary>
	/// Collects output pieces as separate byte arrays; they are only joined with a separator when
	/// read back through GetAsBytes or GetAsString.
	/// </summary>
	public class OutputContainer
	{
		#region Private Fields

		private List<Byte[]> m_Contents;

		private String m_MimeType;

		private String m_OutputName;

		private Boolean m_CanBeDisplayed;

		#endregion Private Fields

		#region Constructors

		public OutputContainer()
		{
			m_Contents = new List<Byte[]>();
		}

		#endregion Constructors

		#region Public Methods

		public void CopyFrom(OutputContainer other)
		{
			// Clears first so the copy replaces this container's pieces instead of adding to them.
			// The arrays themselves are shared with the other container, and OutputName and
			// CanBeDisplayed are not copied.
			m_Contents.Clear();
			m_Contents.AddRange(other.m_Contents);
            MimeType = other.MimeType;
		}

		/// <summary>
		/// Return the contents as a byte[].
		/// </summary>
		/// <returns></returns>
		public Byte[] GetAsBytes()
		{
			return GetAsBytes("<br/>");
		}

		/// <summary>
		/// Return the contents as a byte[], separating the added byte[] with the specified string.
		/// </summary>
		/// <param name="separator"></param>
		/// <returns></returns>
		public Byte[] GetAsBytes(String separator)
		{
			List<Byte> bytes = new List<byte>();

			foreach (Byte[] byteArray in m_Contents)
			{
				// The separator goes only between pieces, so a single piece comes back unchanged.
				// For example, pieces "a" and "b" with "<br/>" give "a<br/>b".
				if (bytes.Count > 0)
					bytes.AddRange(Encoding.ASCII.GetBytes(separator));

				bytes.AddRange(byteArray);
			}

			return bytes.ToArray();
		}

		/// <summary>
		/// Return the contents as a string.
		/// </summary>
		/// <returns></returns>
		public String GetAsString()
		{
			return GetAsString("\n\n");
		}

		/// <summary>
		/// Return the contents as a string, separating the added string with the specified string.
		/// </summary>
		/// <param name="separator"></param>
		/// <returns></returns>
		public String GetAsString(String separator)
		{
			// Decoding is UTF-8, the encoding that Add(String) stores.
			return Encoding.UTF8.GetString(GetAsBytes(separator));
		}

		/// <summary>
		/// Add a string to the output.
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public void Add(String content)
		{
			// UTF-8 keeps accented text as it is.
			Add(Encoding.UTF8.GetBytes(content));
		}

		/// <summary>
		/// Add a byte[] to the output.
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public void Add(Byte[] content)
		{
			m_Contents.Add(content);
		}

		/// <summary>
		/// Clear the output.
		/// </summary>
		public void Clear()
		{
			m_Contents.Clear();
		}

		public String MimeType
		{
			get { return m_MimeType; }
			set { m_MimeType = value; }
		}

		public String OutputName
		{
			get { return m_OutputName; }
			set { m_OutputName = value; }
		}

		public Boolean CanBeDisplayed
		{
			get { return m_CanBeDisplayed; }
			set { m_CanBeDisplayed = value; }
		}

		#endregion Public Methods
	}
}
