/*
 * Stores message template records and maps a template file extension to the MessageType it stands
 * for.
 */
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
	public class CMCTemplate : IData
	{
		[PrimaryKey]
		[AutoIncrement]
		public long ID { get; set; }
		[Indexed]
		public string Code { get; set; } = "";
		public string Description { get; set; } = "";
		public MessageType MessageType { get; set; }

		public static MessageType GetTemplateMessageType(string extension)
		{
			MessageType type = MessageType.Custom;

			// The match ignores case and expects a leading dot. Two extensions map to EMT and two
			// to SMT, and anything unlisted falls back to Custom. A null extension throws at
			// ToLower.
			switch (extension.ToLower())
			{
				case ".avt":
					type = MessageType.AVT;
					break;
				case ".emt":
				case ".sig":
					type = MessageType.EMT;
					break;
				case ".fxt":
					type = MessageType.FXT;
					break;
				case ".smt":
				case ".skt":
					type = MessageType.SMT;
					break;
			}

			return type;
		}
	}
}
