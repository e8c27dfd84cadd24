/*
 * Moves entries between the tree and an XML file. TextImport builds one top node per Category and
 * one child per item, truncates each text to the DataItem limits, encrypts it through the
 * DataStore and hangs the DataItem on the child's Tag. TextExport walks the same two tree levels,
 * decrypts each field and writes the elements that the import reads, so an exported file can be
 * imported back.
 */
using System;
using System.Text;
using System.Xml;
using Infragistics.Win.UltraWinTree;

namespace PIFile
{
	// Changes when version number is incremented:
	//		OptionForm.cs (uses CurrentVersion to check for Encode16 enchancement)
	//		TextImport.cs (uses iMaxType to limit entry types in file, InvalidFormatException)
	//		PIFileStrings.resx (BadXmlFormat)
	
	class TextImport
	{
		/// <summary>
		/// Raised only inside ImportData and caught there to show the BadXmlFormat message.
		/// </summary>
		public class InvalidFormatException:Exception
		{
		}

		private int iMaxIcon;
		private int iMaxType;

		public TextImport(int iMaxIconIndex)
		{
			iMaxIcon = iMaxIconIndex;						
			iMaxType = DataStore.NumTypes;
		}

		/// <summary>
		/// Returns false after a warning for malformed XML or a missing Version attribute. Other
		/// failures, such as a missing attribute or element or a non-numeric Icon, throw to the
		/// caller. Categories added before a failure stay in Nodes.
		/// </summary>
		public bool ImportData(string Filename,DataStore Store,TreeNodesCollection Nodes)
		{
			String SValue;			
			DataItem Data;
			UltraTreeNode Cat;
			UltraTreeNode Entry;
			XmlDocument XmlDoc;
			int iValue;

			XmlTextReader Reader=new XmlTextReader(Filename);
			// A null resolver on both the reader and the document stops external DTDs and entities
			// from being fetched while loading.
			Reader.XmlResolver=null;
			XmlDoc=new XmlDocument();
			XmlDoc.XmlResolver=null;
			try
			{
				XmlDoc.PreserveWhitespace=false;
				XmlDoc.Load(Reader);
					
				// Any other root name is not treated as an error: nothing is added and the method
				// returns true.
				if (0==String.Compare(XmlDoc.DocumentElement.Name,"PIFileItems"))
				{
					if (null==XmlDoc.DocumentElement.Attributes["Version"])
						throw new InvalidFormatException();
					int VersionNums;
					VersionNums=Convert.ToInt32(XmlDoc.DocumentElement.Attributes["Version"].Value);

					// GetElementsByTagName matches Category elements at any depth, in document
					// order, and each one becomes a new top-level node.
					foreach (XmlNode XTop in XmlDoc.GetElementsByTagName("Category"))
					{
						
						SValue=XTop.Attributes["Name"].Value;
						if (SValue.Length>DataItem.DescCharLen)
							SValue=SValue.Substring(0,DataItem.DescCharLen);
						Cat=new UltraTreeNode(string.Empty,SValue);
						// An out-of-range icon falls back to 0; for example, Icon="-3", or any
						// value above iMaxIcon, becomes image 0.
						iValue=Convert.ToInt32(XTop.Attributes["Icon"].Value);
						if (iValue<0 || iValue>iMaxIcon)
							iValue=0;
						Cat.Override.NodeAppearance.Image=iValue;
						Cat.Override.LabelEdit=Infragistics.Win.DefaultableBoolean.True;
						Cat.Override.AllowCut=Infragistics.Win.DefaultableBoolean.False;
						Cat.Override.AllowCopy=Infragistics.Win.DefaultableBoolean.False;
						Cat.Override.AllowPaste=Infragistics.Win.DefaultableBoolean.True;
						Nodes.Add(Cat);

						// Every child node of a Category is read as an item and must have Icon and
						// Type attributes and Description, Info1 to Info7 and Note elements.
						foreach (XmlNode XNode in XTop)
						{
							Data=new DataItem();
							Data.wIcon=(short)Convert.ToInt32(XNode.Attributes["Icon"].Value);
							if (Data.wIcon<0 || Data.wIcon>iMaxIcon)
								Data.wIcon=0;
							Data.wType=(short)Convert.ToInt32(XNode.Attributes["Type"].Value);
							// Types from 0 to iMaxType inclusive are kept; anything else becomes
							// 0.
							if (Data.wType<0 || Data.wType>iMaxType)
								Data.wType=0;
					
							SValue=XNode["Description"].InnerText;
							if (SValue.Length>DataItem.DescCharLen)
								SValue=SValue.Substring(0,DataItem.DescCharLen);
							// The tree label gets the plain truncated description, while only the
							// encrypted copy goes into the DataItem.
							Entry=Cat.Nodes.Add(string.Empty,SValue);
							Data.Desc=Store.EncryptString(SValue,DataItem.DescLen);

							SValue=XNode["Info1"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info1=Store.EncryptString(SValue,DataItem.InfoLen);
							SValue=XNode["Info2"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info2=Store.EncryptString(SValue,DataItem.InfoLen);

							SValue=XNode["Info3"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info3=Store.EncryptString(SValue,DataItem.InfoLen);

							SValue=XNode["Info4"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info4=Store.EncryptString(SValue,DataItem.InfoLen);

							SValue=XNode["Info5"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info5=Store.EncryptString(SValue,DataItem.InfoLen);

							SValue=XNode["Info6"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info6=Store.EncryptString(SValue,DataItem.InfoLen);

							SValue=XNode["Info7"].InnerText;
							if (SValue.Length>DataItem.InfoCharLen)
								SValue=SValue.Substring(0,DataItem.InfoCharLen);
							Data.Info7=Store.EncryptString(SValue,DataItem.InfoLen);
	
							SValue=XNode["Note"].InnerText;
							if (SValue.Length>DataItem.NoteCharLen)
								SValue=SValue.Substring(0,DataItem.NoteCharLen);

							// The length passed is the note's character count after truncation,
							// which ToXml later reads through GetNoteLength to decide whether to
							// decrypt.
							Data.SetInfoNote(Store.EncryptString(SValue,DataItem.NoteLen),
								(short)SValue.Length);

							Entry.Override.NodeAppearance.Image=Data.wIcon;
							Entry.Override.LabelEdit=Infragistics.Win.DefaultableBoolean.False;
							Entry.Override.AllowCut=Infragistics.Win.DefaultableBoolean.True;
							Entry.Override.AllowCopy=Infragistics.Win.DefaultableBoolean.False;
							Entry.Override.AllowPaste=Infragistics.Win.DefaultableBoolean.False;
							Entry.Tag=Data;
						}
					}						
				}
			}
			catch(XmlException e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message,System.Windows.Forms.Application.SafeTopLevelCaptionFormat,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}
			catch(InvalidFormatException)
			{
				AppRes Res=new AppRes();
				System.Windows.Forms.MessageBox.Show(Res.GetString("BadXmlFormat"),System.Windows.Forms.Application.SafeTopLevelCaptionFormat,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			finally
			{
				// Closes the file on every path, including both early returns and any exception
				// that is not caught.
				Reader.Close();
			}
			return true;
		}
	}

	class TextExport
	{
		public static int	CurrentVersion;	

		static TextExport()
		{
			// Written as the Version attribute of every export; the import requires that attribute
			// to be present.
			CurrentVersion=350;
		}

		/// <summary>
		/// Writes every category and item, decrypted, in the form that TextImport reads, in the
		/// encoding chosen in Options; "(Default)" is the writer's own.
		/// </summary>
		public void ToXml(string FileName,TreeNodesCollection Nodes,DataStore Store)
		{
			// Types[0] selects the writer's default, UTF-8. Any other saved name goes to
			// Encoding.GetEncoding, which throws for an unknown name before the file is created.
			string EncName=OptionForm.GetSetting("XmlEncode",XmlEncoding.Types[0]).ToString();
			XmlTextWriter Writer=new XmlTextWriter(FileName,
				EncName==XmlEncoding.Types[0] ? null : Encoding.GetEncoding(EncName));
			try
			{
				Writer.Formatting=Formatting.Indented;
				Writer.WriteStartDocument();
				Writer.WriteStartElement("PIFileItems");
				Writer.WriteAttributeString("Version",CurrentVersion.ToString());
				foreach (UltraTreeNode Cat in Nodes)
				{
					Writer.WriteStartElement("Category");
					Writer.WriteAttributeString("Name",Cat.Text);
					Writer.WriteAttributeString("Icon",Convert.ToInt32(Cat.Override.NodeAppearance.Image).ToString());
					foreach (UltraTreeNode Entry in Cat.Nodes)
					{
						// Each child must carry a DataItem in its Tag, as ImportData sets; any
						// other tag type throws InvalidCastException.
						DataItem Data=(DataItem)Entry.Tag;
						Writer.WriteStartElement("Item");
						Writer.WriteAttributeString("Icon",Data.wIcon.ToString());
						Writer.WriteAttributeString("Type",Data.wType.ToString());
						Writer.WriteElementString("Description",Store.DecryptString(Data.Desc));
						Writer.WriteElementString("Info1",Store.DecryptString(Data.Info1));
						Writer.WriteElementString("Info2",Store.DecryptString(Data.Info2));
						Writer.WriteElementString("Info3",Store.DecryptString(Data.Info3));
						Writer.WriteElementString("Info4",Store.DecryptString(Data.Info4));
						Writer.WriteElementString("Info5",Store.DecryptString(Data.Info5));
						Writer.WriteElementString("Info6",Store.DecryptString(Data.Info6));
						Writer.WriteElementString("Info7",Store.DecryptString(Data.Info7));
						// An empty note is written as an empty element without calling
						// DecryptString.
						Writer.WriteElementString("Note",Data.GetNoteLength()>0 ? Store.DecryptString(Data.GetInfoNote()) : String.Empty);
						Writer.WriteEndElement();
					}
					Writer.WriteEndElement();
				}
				Writer.WriteEndDocument();
			}
			finally
			{
				// Close runs even when a decryption throws, so a failed export leaves a partial
				// file behind.
				Writer.Close();
			}
		}
	}
}
