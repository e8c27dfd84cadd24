/*
 * Holds one stored record as fixed-size byte buffers: a description, seven info fields and a note,
 * plus two Int16 codes and a modification time. The reading constructor and Store share one binary
 * layout, so a record written by Store reads back through the constructor for any version above
 * 200. Property setters zero the old buffer in place before dropping it, and Clone gives the copy
 * its own buffers. Bytes are kept exactly as they appear in the stream.
 */
using System;
using System.IO;

namespace PIFile;

public class DataItem
{
    /// <summary>
    /// Byte sizes of the fixed-width fields; each is twice the matching character count below, at
    /// two bytes per character (128 bytes hold 64 characters).
    /// </summary>
    public static int DescLen;

    public static int InfoLen;

    public static int NoteLen;

    public static int DescCharLen;

    public static int InfoCharLen;

    public static int NoteCharLen;

    private byte[] mDesc;

    public short wType;

    public short wIcon;

    private byte[] mInfo1;

    private byte[] mInfo2;

    private byte[] mInfo3;

    private byte[] mInfo4;

    private byte[] mInfo5;

    private byte[] mInfo6;

    private byte[] mInfo7;

    private byte[] mInfoNote;

    /// <summary>
    /// Note length as stored in the stream; only a positive value makes Store write the note
    /// buffer.
    /// </summary>
    private short iNoteLength;

    public DateTime ModifyDate;

    static DataItem()
    {
        DescLen = 128;
        InfoLen = 64;
        NoteLen = 512;
        DescCharLen = 64;
        InfoCharLen = 32;
        NoteCharLen = 256;
    }

    private int GetCryptoStrByteCount(byte[] TextData)
    {
        int count = 0;
        while (count < TextData.Length)
        {
            if (TextData[count] == 0)
            {
                if (count + 1 >= TextData.Length || TextData[count + 1] == 0)
                {
                    break;
                }
            }

            count += 2;
        }

        return count;
    }

    /// <summary>
    /// Reads fields in Store's order: a 128-byte description, two Int16 codes and seven 64-byte
    /// info fields. Version 200 then has a 512-byte note and no date, so ModifyDate keeps the
    /// current time. Above 200, an Int16 note length follows, then the note bytes only if that
    /// length is positive, then a FILETIME. Below 200, reading stops after the info fields and the
    /// note stays null.
    /// </summary>
    public DataItem(BinaryReader Reader, int iVersion)
    {
        ModifyDate = DateTime.Now;
        mDesc = Reader.ReadBytes(DescLen);
        wType = Reader.ReadInt16();
        wIcon = Reader.ReadInt16();
        mInfo1 = Reader.ReadBytes(InfoLen);
        mInfo2 = Reader.ReadBytes(InfoLen);
        mInfo3 = Reader.ReadBytes(InfoLen);
        mInfo4 = Reader.ReadBytes(InfoLen);
        mInfo5 = Reader.ReadBytes(InfoLen);
        mInfo6 = Reader.ReadBytes(InfoLen);
        mInfo7 = Reader.ReadBytes(InfoLen);
        if (iVersion == 200)
        {
            // Version 200 keeps no note length, so the note is taken as present.
            mInfoNote = Reader.ReadBytes(NoteLen);
            // A positive length makes Store write these note bytes when the record is saved again,
            // instead of dropping them.
            iNoteLength = (short)NoteCharLen;
            return;
        }

        if (iVersion > 200)
        {
            iNoteLength = Reader.ReadInt16();
            // A zero or negative length means no note bytes were written, so none are read; the
            // note becomes a zeroed buffer and is not null.
            if (iNoteLength > 0)
            {
                mInfoNote = Reader.ReadBytes(NoteLen);
            }
            else
            {
                mInfoNote = new byte[NoteLen];
                mInfoNote.Initialize();
            }

            ModifyDate = DateTime.FromFileTime(Reader.ReadInt64());
        }
    }

    public DataItem()
    {
        ModifyDate = DateTime.Now;
    }

    public byte[] Desc
    {
        get
        {
            return mDesc;
        }
        set
        {
            // Zeroing first means any other holder of the old array sees zeros afterwards;
            // ClearField skips a null old buffer.
            ClearField(mDesc);
            mDesc = value;
        }
    }

    public byte[] Info1
    {
        get
        {
            return mInfo1;
        }
        set
        {
            ClearField(mInfo1);
            mInfo1 = value;
        }
    }

    public byte[] Info2
    {
        get
        {
            return mInfo2;
        }
        set
        {
            ClearField(mInfo2);
            mInfo2 = value;
        }
    }

    public byte[] Info3
    {
        get
        {
            return mInfo3;
        }
        set
        {
            ClearField(mInfo3);
            mInfo3 = value;
        }
    }

    public byte[] Info4
    {
        get
        {
            return mInfo4;
        }
        set
        {
            ClearField(mInfo4);
            mInfo4 = value;
        }
    }

    public byte[] Info5
    {
        get
        {
            return mInfo5;
        }
        set
        {
            ClearField(mInfo5);
            mInfo5 = value;
        }
    }

    public byte[] Info6
    {
        get
        {
            return mInfo6;
        }
        set
        {
            ClearField(mInfo6);
            mInfo6 = value;
        }
    }

    public byte[] Info7
    {
        get
        {
            return mInfo7;
        }
        set
        {
            ClearField(mInfo7);
            mInfo7 = value;
        }
    }

    public int GetNoteLength()
    {
        return iNoteLength;
    }

    public byte[] GetInfoNote()
    {
        return mInfoNote;
    }

    /// <summary>
    /// A positive length replaces the note; otherwise the current note is zeroed in place and kept.
    /// The length is stored either way and decides whether Store writes the note.
    /// </summary>
    public void SetInfoNote(byte[] Value, short iLength)
    {
        if (iLength > 0)
        {
            mInfoNote = Value;
        }
        else
        {
            ClearField(mInfoNote);
        }

        iNoteLength = iLength;
    }

    /// <summary>
    /// The note is null for a record read below version 200, hence the null-conditional copy;
    /// ModifyDate is set to the current time, not copied.
    /// </summary>
    public DataItem Clone()
    {
        return new DataItem()
        {
            mDesc = (byte[])mDesc.Clone(),
            wType = wType,
            wIcon = wIcon,
            mInfo1 = (byte[])mInfo1.Clone(),
            mInfo2 = (byte[])mInfo2.Clone(),
            mInfo3 = (byte[])mInfo3.Clone(),
            mInfo4 = (byte[])mInfo4.Clone(),
            mInfo5 = (byte[])mInfo5.Clone(),
            mInfo6 = (byte[])mInfo6.Clone(),
            mInfo7 = (byte[])mInfo7.Clone(),
            mInfoNote = (byte[])mInfoNote?.Clone(),
            iNoteLength = iNoteLength,
            ModifyDate = DateTime.Now
        };
    }

    /// <summary>
    /// Array.Clear throws on a null array, and both null exceptions are caught, so a null field is
    /// a no-op.
    /// </summary>
    public void ClearField(byte[] AField)
    {
        try
        {
            Array.Clear(AField, 0, AField.Length);
        }
        catch (ArgumentNullException)
        {
        }
        catch (NullReferenceException)
        {
        }
    }

    /// <summary>
    /// The info setters zero each buffer and then store null, while the note buffer is zeroed but
    /// kept.
    /// </summary>
    public void Clear()
    {
        Desc = null;
        Info1 = null;
        Info2 = null;
        Info3 = null;
        Info4 = null;
        Info5 = null;
        Info6 = null;
        Info7 = null;
        ClearField(mInfoNote);
        iNoteLength = 0;
        wType = 0;
        wIcon = 0;
    }

    /// <summary>
    /// Writes 128 + 2 + 2 + 7 × 64 = 580 bytes of fixed fields, a 2-byte note length, 512 note
    /// bytes when that length is positive and an 8-byte FILETIME, giving 590 or 1102 bytes. Each
    /// buffer must hold at least its fixed size, or BinaryWriter.Write throws.
    /// </summary>
    public void Store(BinaryWriter Writer)
    {
        Writer.Write(mDesc, 0, DescLen);
        Writer.Write(wType);
        Writer.Write(wIcon);
        Writer.Write(mInfo1, 0, InfoLen);
        Writer.Write(mInfo2, 0, InfoLen);
        Writer.Write(mInfo3, 0, InfoLen);
        Writer.Write(mInfo4, 0, InfoLen);
        Writer.Write(mInfo5, 0, InfoLen);
        Writer.Write(mInfo6, 0, InfoLen);
        Writer.Write(mInfo7, 0, InfoLen);
        Writer.Write(iNoteLength);
        if (iNoteLength > 0)
        {
            Writer.Write(mInfoNote, 0, NoteLen);
        }

        Writer.Write(ModifyDate.ToFileTime());
    }
}
