/*
 * Reads and writes the password-protected data file and hands its contents to the caller through
 * events. LoadData reads the version and stored hash and asks a CheckPassword handler to accept
 * them and supply the password. It then builds the cipher with InitCrypto, decrypts field names
 * into FieldDescs, and raises LoadCategory and LoadItem for each category and record in file
 * order. SaveData writes the same layout back from tree nodes, always under the current version
 * number. InitCrypto must run before any EncryptString or DecryptString call, and SaveData does
 * nothing unless a load or InitNewFile succeeded.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Infragistics.Win.UltraWinTree;
using Org.Mentalis.Security.Cryptography;

namespace PIFile;

/// <summary>
/// Carries the stored 16-byte hash and the file version to the CheckPassword handler, which sets
/// CheckPassed and puts the entered password in Pwd. CheckPassed starts false, so a load without a
/// handler is rejected.
/// </summary>
internal class CheckPasswordEventArgs : EventArgs
{
    public bool CheckPassed;

    public int Version;

    public byte[] Password;

    public string Pwd;

    public CheckPasswordEventArgs(bool DefAction, byte[] PwdHash, int iVer)
    {
        CheckPassed = false;
        Version = iVer;
        Password = PwdHash;
    }
}

/// <summary>
/// Filled by the PromptPassword handler with the password for a new file; null or empty cancels
/// creation.
/// </summary>
internal class PromptPasswordEventArgs : EventArgs
{
    public string Password;
}

internal class CategoryEventArgs : EventArgs
{
    public int IconIndex;

    public string Name;
}

internal class ItemEventArgs : EventArgs
{
    public DataItem AItem;
}

internal class DataStore
{
    public delegate void CheckPasswordEventHandler(object sender, CheckPasswordEventArgs e);

    public delegate void PromptPasswordEventHandler(object sender, PromptPasswordEventArgs e);

    public delegate void LoadCategoryEventHandler(object sender, CategoryEventArgs e);

    public delegate void LoadItemEventHandler(object sender, ItemEventArgs e);

    public enum LoadResult
    {
        Success,
        Failed,
        VersionNotSupported,
        FileNotFound,
        AuthenticationFailed
    }

    /// <summary>
    /// Version written by SaveData and the highest version LoadData accepts; files from 200 up to
    /// this value load.
    /// </summary>
    public static int iDataVersion;

    public static int PwdLen;

    /// <summary>
    /// Equals the MD5 digest length produced in InitCrypto.
    /// </summary>
    public static int HashLen;

    /// <summary>
    /// Names per item type; each is stored in FieldNameLen = 64 encrypted bytes, or 32 UTF-16
    /// characters.
    /// </summary>
    public static int NumFields;

    public static int FieldNameLen;

    public static int NumTypes;

    private int iVersion;

    private ICryptoTransform DecryptAlg;

    private ICryptoTransform EncryptAlg;

    private UnicodeEncoding Enc;

    /// <summary>
    /// Set only after a successful load or InitNewFile; SaveData checks it, so a failed or rejected
    /// load never overwrites the file.
    /// </summary>
    private bool bLoadSuccess;

    private byte[] PwdHash;

    /// <summary>
    /// Maps a type index as a string ("0" to "4") to null for default names, or to an ArrayList of
    /// NumFields names.
    /// </summary>
    private Hashtable FieldDescs;

    private string DataFileName;

    private CheckPasswordEventHandler CheckPasswordEvent;

    private PromptPasswordEventHandler PromptPasswordEvent;

    private LoadCategoryEventHandler LoadCategoryEvent;

    private LoadItemEventHandler LoadItemEvent;

    static DataStore()
    {
        iDataVersion = 350;
        PwdLen = 32;
        HashLen = 16;
        NumFields = 7;
        FieldNameLen = 64;
        NumTypes = 5;
    }

    public DataStore()
    {
        bLoadSuccess = false;
        CheckPasswordEvent = null;
        PromptPasswordEvent = null;
        LoadCategoryEvent = null;
        LoadItemEvent = null;
        Enc = new UnicodeEncoding();
        FieldDescs = new Hashtable();
    }

    /// <summary>
    /// Hashtable.Add throws on a duplicate key, so this must run once, on a store whose table is
    /// still empty; every type starts with default names (null).
    /// </summary>
    public void InitNewFile()
    {
        bLoadSuccess = true;
        for (int type = 0; type < NumTypes; type++)
        {
            FieldDescs.Add(type.ToString(), null);
        }
    }

    /// <summary>
    /// If the file is missing, this prompts for a new password, prepares an empty store so a later
    /// SaveData creates the file, and returns FileNotFound. An existing file is accepted only for
    /// versions 200 to iDataVersion and only when the CheckPassword handler passes it.
    /// </summary>
    public LoadResult LoadData(string FileName)
    {
        DataFileName = FileName;
        if (!File.Exists(FileName))
        {
            PromptPasswordEventArgs promptArgs = new PromptPasswordEventArgs();
            raise_PromptPassword(this, promptArgs);
            if (string.IsNullOrEmpty(promptArgs.Password))
            {
                return LoadResult.AuthenticationFailed;
            }

            InitCrypto(promptArgs.Password);
            InitNewFile();
            return LoadResult.FileNotFound;
        }

        try
        {
            using BinaryReader reader = new BinaryReader(File.OpenRead(FileName));
            iVersion = reader.ReadInt32();
            if (iVersion > iDataVersion)
            {
                return LoadResult.VersionNotSupported;
            }

            if (iVersion < 200)
            {
                return LoadResult.Failed;
            }

            // The hash is read before the handler runs, so the handler can compare it with the
            // password entered.
            CheckPasswordEventArgs checkArgs = new CheckPasswordEventArgs(false, reader.ReadBytes(HashLen), iVersion);
            raise_CheckPassword(this, checkArgs);
            if (!checkArgs.CheckPassed)
            {
                return LoadResult.AuthenticationFailed;
            }

            // Every decryption below uses the cipher built from the password the handler put in
            // Pwd.
            InitCrypto(checkArgs.Pwd);
            for (int type = 0; type < NumTypes; type++)
            {
                ArrayList names = null;
                // A false flag means the type uses default names and no name bytes follow.
                if (reader.ReadBoolean())
                {
                    names = new ArrayList(NumFields);
                    for (int field = 0; field < NumFields; field++)
                    {
                        names.Add(DecryptString(reader.ReadBytes(FieldNameLen)));
                    }
                }

                FieldDescs[type.ToString()] = names;
            }

            int numCategories = reader.ReadInt32();
            for (int category = 0; category < numCategories; category++)
            {
                CategoryEventArgs categoryArgs = new CategoryEventArgs();
                // Each category header is a 128-byte encrypted name, an Int16 icon index and an
                // Int32 item count.
                categoryArgs.Name = DecryptString(reader.ReadBytes(DataItem.DescLen));
                categoryArgs.IconIndex = reader.ReadInt16();
                raise_LoadCategory(this, categoryArgs);
                int numItems = reader.ReadInt32();
                for (int item = 0; item < numItems; item++)
                {
                    ItemEventArgs itemArgs = new ItemEventArgs();
                    // DataItem reads exactly its own record for this version, leaving the reader
                    // at the next item or category header.
                    itemArgs.AItem = new DataItem(reader, iVersion);
                    raise_LoadItem(this, itemArgs);
                }
            }
        }
        catch (IOException)
        {
            // EndOfStreamException derives from IOException, so a truncated file ends here with
            // bLoadSuccess still false.
            return LoadResult.Failed;
        }

        bLoadSuccess = true;
        return LoadResult.Success;
    }

    /// <summary>
    /// File.Create truncates any existing file, so the whole store is rewritten: top-level nodes
    /// become categories and their children become items. Every child's Tag must be a DataItem.
    /// </summary>
    public void SaveData(TreeNodesCollection Nodes)
    {
        // Nothing is written until a file has been opened or created, so a failed start
        // leaves the file as it was.
        if (!bLoadSuccess)
        {
            return;
        }

        using BinaryWriter writer = new BinaryWriter(File.Create(DataFileName));
        writer.Write(iDataVersion);
        writer.Write(PwdHash, 0, HashLen);
        for (int type = 0; type < NumTypes; type++)
        {
            ArrayList names = (ArrayList)FieldDescs[type.ToString()];
            writer.Write(names != null);
            if (names != null)
            {
                foreach (string name in names)
                {
                    writer.Write(EncryptString(name, FieldNameLen));
                }
            }
        }

        writer.Write(Nodes.Count);
        foreach (UltraTreeNode category in Nodes)
        {
            string name = category.Text;
            // Cutting to 64 characters keeps the name's 128 UTF-16 bytes within DescLen; anything
            // longer would make Array.Copy in EncryptString throw.
            if (name.Length > DataItem.DescCharLen)
            {
                name = name.Substring(0, DataItem.DescCharLen);
            }

            writer.Write(EncryptString(name, DataItem.DescLen));
            // Stored as Int16 to match the ReadInt16 in LoadData.
            writer.Write((short)Convert.ToInt32(category.Override.NodeAppearance.Image));
            writer.Write(category.Nodes.Count);
            foreach (UltraTreeNode item in category.Nodes)
            {
                ((DataItem)item.Tag).Store(writer);
            }
        }
    }

    public Hashtable GetFieldDescriptions()
    {
        return FieldDescs;
    }

    public byte[] GetPasswordHash()
    {
        return PwdHash;
    }

    /// <summary>
    /// MD5 over the UTF-16 bytes of the password gives 16 bytes. They become both PwdHash, which
    /// SaveData writes to the header, and the 128-bit RC4 key for both transforms.
    /// </summary>
    public void InitCrypto(string Pwd)
    {
        PwdHash = new MD5CryptoServiceProvider().ComputeHash(Enc.GetBytes(Pwd));
        RC4CryptoServiceProvider rc4 = new RC4CryptoServiceProvider();
        rc4.KeySize = 128;
        rc4.Key = PwdHash;
        DecryptAlg = rc4.CreateDecryptor();
        EncryptAlg = rc4.CreateEncryptor();
    }

    public void Close()
    {
        if (DecryptAlg != null)
        {
            DecryptAlg.Dispose();
        }

        if (EncryptAlg != null)
        {
            EncryptAlg.Dispose();
        }
    }

    /// <summary>
    /// Pads the UTF-16 bytes with zeros to exactly iSize so every field has a fixed width. Example:
    /// "Ab" gives 4 bytes copied into a zeroed 64-byte field, and on load the terminator scan stops
    /// at byte 4. A string whose bytes exceed iSize makes Array.Copy throw.
    /// </summary>
    public byte[] EncryptString(string Str, int iSize)
    {
        byte[] bytes = Enc.GetBytes(Str);
        byte[] field = new byte[iSize];
        field.Initialize();
        Array.Copy(bytes, field, bytes.Length);
        return EncryptAlg.TransformFinalBlock(field, 0, field.Length);
    }

    /// <summary>
    /// Decodes all iLength decrypted bytes, so any zero padding stays in the result as characters.
    /// </summary>
    public string DecryptString(byte[] TextData, int iLength)
    {
        byte[] bytes = DecryptAlg.TransformFinalBlock(TextData, 0, iLength);
        return Enc.GetString(bytes);
    }

    /// <summary>
    /// Drops the padding EncryptString added by decoding only the bytes before the terminator
    /// GetCryptoStrByteCount finds.
    /// </summary>
    public string DecryptString(byte[] TextData)
    {
        byte[] bytes = DecryptAlg.TransformFinalBlock(TextData, 0, TextData.Length);
        return Enc.GetString(bytes, 0, GetCryptoStrByteCount(bytes));
    }

    /// <summary>
    /// Steps through two-byte units and stops at the first unit whose bytes are both zero, or whose
    /// lone byte at the end of the array is zero. A unit like 00 01 does not stop it. Example: 41
    /// 00 42 00 00 00 gives 4.
    /// </summary>
    public static int GetCryptoStrByteCount(byte[] TextData)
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

        // With an odd length and no terminator, count steps past the end: for 3 nonzero bytes it
        // goes 0, 2, 4 and is clamped back to 3.
        if (count > TextData.Length)
        {
            count = TextData.Length;
        }

        return count;
    }

    /// <summary>
    /// Synchronized accessors and raise methods lock on the instance, so subscribing and raising
    /// are serialized, and handlers run while that lock is held.
    /// </summary>
    public event CheckPasswordEventHandler CheckPassword
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            CheckPasswordEvent = (CheckPasswordEventHandler)Delegate.Combine(CheckPasswordEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            CheckPasswordEvent = (CheckPasswordEventHandler)Delegate.Remove(CheckPasswordEvent, value);
        }
    }

    /// <summary>
    /// With no subscriber CheckPassed stays false, so LoadData returns AuthenticationFailed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_CheckPassword(object sender, CheckPasswordEventArgs e)
    {
        if (CheckPasswordEvent != null)
        {
            CheckPasswordEvent(sender, e);
        }
    }

    public event PromptPasswordEventHandler PromptPassword
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            PromptPasswordEvent = (PromptPasswordEventHandler)Delegate.Combine(PromptPasswordEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            PromptPasswordEvent = (PromptPasswordEventHandler)Delegate.Remove(PromptPasswordEvent, value);
        }
    }

    /// <summary>
    /// With no subscriber Password stays null, so LoadData returns AuthenticationFailed for a
    /// missing file.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_PromptPassword(object sender, PromptPasswordEventArgs e)
    {
        if (PromptPasswordEvent != null)
        {
            PromptPasswordEvent(sender, e);
        }
    }

    public event LoadCategoryEventHandler LoadCategory
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            LoadCategoryEvent = (LoadCategoryEventHandler)Delegate.Combine(LoadCategoryEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            LoadCategoryEvent = (LoadCategoryEventHandler)Delegate.Remove(LoadCategoryEvent, value);
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_LoadCategory(object sender, CategoryEventArgs e)
    {
        if (LoadCategoryEvent != null)
        {
            LoadCategoryEvent(sender, e);
        }
    }

    public event LoadItemEventHandler LoadItem
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            LoadItemEvent = (LoadItemEventHandler)Delegate.Combine(LoadItemEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            LoadItemEvent = (LoadItemEventHandler)Delegate.Remove(LoadItemEvent, value);
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    protected void raise_LoadItem(object sender, ItemEventArgs e)
    {
        if (LoadItemEvent != null)
        {
            LoadItemEvent(sender, e);
        }
    }
}
