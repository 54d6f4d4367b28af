////*********************************************************
//
//  AttributeManager.cs
//
//  JAD, MANIFESTの属性値を管理するクラス
//
//  $Date: 2005/09/09 $
//  $Revision: 2.0.17 $
//
//*********************************************************

using System;
using System.Collections;
using System.IO;
using System.Text;

namespace com.ZensaRo.MIDPBuilder2
{
    /// <summary>
    /// Keeps the attributes of a JAD and its MANIFEST in four sorted lists: fixed required keys,
    /// fixed optional keys, free user keys, and numbered MIDlet-n entries. The lists are filled
    /// with defaults by CreateLists4InitValue or from files by DoParse, changed through the Edit,
    /// Add, Remove and Move methods, and written back by DoJADWrite and DoMANIFESTWrite. Each
    /// SortedList orders its keys as strings, so written lines follow that order and MIDlet-10
    /// comes before MIDlet-2.
    /// </summary>
    public class AttributeManager
    {
        /// <summary>
        /// Position matters. The initial values, both index tables, JAD_URL (index 1),
        /// SetMIDletSize4Build (index 0) and the optional extra lines in DoJADWrite (indices 5 and
        /// 6) all refer to these names by index, so reordering the array changes what they touch.
        /// </summary>
        internal readonly static string[] MUST_TOTAL_ATTRIBUTES
            = new string[] {    "MIDlet-Jar-Size",
                                "MIDlet-Jar-URL",
                                "MIDlet-Name",
                                "MIDlet-Vendor",
                                "MIDlet-Version",
                                "MicroEdition-Profile",
                                "MicroEdition-Configuration" };
        /// <summary>
        /// Parallel to MUST_TOTAL_ATTRIBUTES, with one value per name at the same index. The vendor
        /// defaults to the current Windows user name, and the jar size stays "0" until
        /// SetMIDletSize4Build stores the real size.
        /// </summary>
        private readonly string[] MUST_TOTAL_INIT_VALUES
            = new string[] {  "0",
                                "",
                                "",
                                System.Windows.Forms.SystemInformation.UserName,
                                "1.0",
                                "MIDP-1.0",
                                "CLDC-1.0" }; // must属性の初期値
        /// <summary>
        /// Picks Jar-Size, Jar-URL, Name, Vendor and Version. DoParse also uses this set to ignore
        /// those keys in the MANIFEST, so their values come only from the JAD.
        /// </summary>
        private readonly int[] MUST_INDEX_4_JAD = new int[] {0, 1, 2, 3, 4}; // must属性の内、JADで保存するために
        /// <summary>
        /// Picks Name, Vendor, Version, Profile and Configuration, so the jar size and URL are
        /// never written to the MANIFEST.
        /// </summary>
        private readonly int[] MUST_INDEX_4_MANIFEST = new int[] {2, 3, 4, 5, 6}; // must属性の内、MANIFESTで保存するために

        /// <summary>
        /// These optional keys sit in the list with empty values from the start, and both writers
        /// leave out any whose value is still empty.
        /// </summary>
        internal readonly static string[] MAY_TOTAL_ATTRIBUTES = new string[] { "MIDlet-Data-Size",
                                            "MIDlet-Delete-Confirm",
                                            "MIDlet-Description",
                                            "MIDlet-Icon",
                                            "MIDlet-Info-URL",
                                            "MIDlet-Install-Notify" };
        
        

        /// <summary>
        /// Maps each required name to a string value. After either creation path it holds every
        /// name in MUST_TOTAL_ATTRIBUTES, so IndexOfKey finds each of them.
        /// </summary>
        private SortedList mustAttList = new SortedList();
        private SortedList mayAttList = new SortedList();
        /// <summary>
        /// Maps any other key that is read or added to its raw string value, empty values included.
        /// </summary>
        private SortedList userAttList = new SortedList();
        /// <summary>
        /// Maps MIDlet-n to a MIDletsAttribute. The Add, Remove and Move methods keep the numbers
        /// running from 1 to Count with no gap, since they derive keys from row indexes and Count.
        /// </summary>
        private SortedList midletsAttList = new SortedList();

        /// <summary>
        /// The required and optional names also start with this prefix; IsMIDletsAttribute tells
        /// them apart by demanding a number after it.
        /// </summary>
        private readonly string MIDLETS_BASE = "MIDlet-";

        /// <summary>
        /// Returns null until the lists have been built, because the SortedList indexer returns
        /// null for a missing key.
        /// </summary>
        internal string JAD_URL { get { return (string)mustAttList[MUST_TOTAL_ATTRIBUTES[1] ]; } }
        /// <summary>
        /// These hand out the live lists, so changes made through them skip the numbering and
        /// duplicate rules kept by the methods below.
        /// </summary>
        internal SortedList MustAttributeList { get { return mustAttList; } }
        internal SortedList MayAttributeList { get { return mayAttList; } }
        internal SortedList UserAttributeList { get { return userAttList; } }
        internal SortedList MIDletsAttributeList { get { return midletsAttList; } }

        /// <summary>
        /// Leaves all lists empty. Call CreateLists4InitValue or DoParse before any edit, check or
        /// write, or IndexOfKey returns -1 and SetByIndex throws.
        /// </summary>
        public AttributeManager()
        {

        }

        /// <summary>
        /// Sets the blank state for DoParse: every required and optional key is present with "",
        /// and the user and MIDlet lists are empty. Keys missing from both files therefore stay
        /// empty, and DoMustAttributeCheck then fails.
        /// </summary>
        private void Clear()
        {
            CreateMustAttributeList();
            CreateMayAttributeList();
            CreateUserAttributeList();
            CreateMIDletsAttributeList();
        }
        internal void CreateLists4InitValue()
        {
            CreateMustAttributeList4InitValue();
            CreateMayAttributeList4InitValue();
            CreateUserAttributeList4InitValue();
            CreateMIDletsAttributeList4InitValue();
        }
        private void CreateMustAttributeList4InitValue()
        {
           
            // Clearing first lets this run again, since SortedList.Add throws on a key that is
            // already present.
            mustAttList.Clear();
            for (int i = 0; i < MUST_TOTAL_ATTRIBUTES.Length; i++)
            {
                mustAttList.Add(MUST_TOTAL_ATTRIBUTES[i], MUST_TOTAL_INIT_VALUES[i]);
            }
            // For a project named Foo this yields Jar-URL "Foo.jar" and Name "Foo", replacing the
            // two empty initial values.
            mustAttList.SetByIndex(mustAttList.IndexOfKey(MUST_TOTAL_ATTRIBUTES[1]), MainForm.PROJECT_NAME + ".jar");
            mustAttList.SetByIndex(mustAttList.IndexOfKey(MUST_TOTAL_ATTRIBUTES[2]), MainForm.PROJECT_NAME);
        }
        private void CreateMayAttributeList4InitValue()
        {
            mayAttList.Clear();
            for (int i = 0; i < MAY_TOTAL_ATTRIBUTES.Length; i++)
            {
                mayAttList.Add(MAY_TOTAL_ATTRIBUTES[i], "");
            }
        }
        private void CreateUserAttributeList4InitValue()
        {
            userAttList.Clear();
        }
        private void CreateMIDletsAttributeList4InitValue()
        {
            midletsAttList.Clear();
            string key = MIDLETS_BASE + 1;
            MIDletsAttribute val = new MIDletsAttribute(MainForm.PROJECT_NAME, "/icon.png", MainForm.CLASS_NAME);
            midletsAttList.Add(key, val);
        }

        
        private void CreateMustAttributeList()
        {
            mustAttList.Clear();
            for (int i = 0; i < MUST_TOTAL_ATTRIBUTES.Length; i++)
            {
                mustAttList.Add(MUST_TOTAL_ATTRIBUTES[i], "");
            }
        }
        private void CreateMayAttributeList()
        {
            mayAttList.Clear();
            for (int i = 0; i < MAY_TOTAL_ATTRIBUTES.Length; i++)
            {
                mayAttList.Add(MAY_TOTAL_ATTRIBUTES[i], "");
            }
        }
        private void CreateUserAttributeList()
        {
            userAttList.Clear();
        }
        private void CreateMIDletsAttributeList()
        {
            midletsAttList.Clear();
        }

        /// <summary>
        /// Checks must, optional and user keys only; MIDlet-n keys are not looked at. exceptiveSt
        /// is the key being edited, which is not a duplicate of itself.
        /// </summary>
        internal bool DuplicationCheck(string attName, string exceptiveSt)
        {
            // The edited key itself never counts as a duplicate; a null attName throws
            // NullReferenceException here.
            if (attName.Equals(exceptiveSt))
            {
                return false;
            }
            if (mustAttList.Contains(attName) || mayAttList.Contains(attName) || userAttList.Contains(attName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for the prefix followed by text that int.Parse accepts: "MIDlet-3"
        /// passes, while "MIDlet-Name" and "MIDlet-" fail. int.Parse also takes a sign or
        /// surrounding spaces, so "MIDlet-+2" passes, while a number too big for int overflows and
        /// gives false.
        /// </summary>
        internal bool IsMIDletsAttribute(string attName)
        {
            if (attName.StartsWith(MIDLETS_BASE))
            {
                if (attName.Length > MIDLETS_BASE.Length)
                {
                    try
                    {
                        string suffix = attName.Substring(MIDLETS_BASE.Length);
                        int.Parse(suffix);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        // 名前対値の修正

        internal void EditMustAttribute(string key, string val)
        {
            // A key that is not in the list gives index -1, and SetByIndex then throws
            // ArgumentOutOfRangeException.
            int index = mustAttList.IndexOfKey(key);
            mustAttList.SetByIndex(index, val);
        }
        internal void EditMayAttribute(string key, string val)
        {
            int index = mayAttList.IndexOfKey(key);
            mayAttList.SetByIndex(index, val);
        }
        internal void AddUserAttribute(string key, string val)
        {
            // Add throws ArgumentException if the key is already present; DuplicationCheck can
            // test for that first.
            userAttList.Add(key, val);
        }
        internal void EditUserAttribute(string preKey, string key, string val)
        {
            // Removing and then adding lets a renamed key move to its sorted place. Removing a
            // missing preKey does nothing. If key already belongs to another entry, Add throws
            // after preKey is gone, so check it first with DuplicationCheck(key, preKey).
            userAttList.Remove(preKey);
            userAttList.Add(key, val);
        }
        internal void RemoveUserAttribute(string key)
        {
            userAttList.Remove(key);
        }

        internal string AddMIDletsAttribute(string name, string icon, string cls)
        {
            // The next number is Count + 1, which assumes keys 1..Count are all taken: with
            // MIDlet-1 and MIDlet-2 present, the new key is MIDlet-3. The key is returned so the
            // caller can show it.
            string key = MIDLETS_BASE + (midletsAttList.Count + 1).ToString();
            MIDletsAttribute val = new MIDletsAttribute(name, icon, cls);
            midletsAttList.Add(key, val);

            return key;
        }
        internal void EditMIDletsAttribute(int index, string name, string icon, string cls)
        {
            // index is the zero-based row, so row 0 edits MIDlet-1. A row with no entry makes the
            // indexer return null, and the next lines fail.
            string key = MIDLETS_BASE + (index + 1).ToString();
            MIDletsAttribute val = (MIDletsAttribute)midletsAttList[key];
            val.name = name;
            val.icon = icon;
            val.cla = cls;
            // Writing the value back keeps the change whether MIDletsAttribute is a reference type
            // or a value type that was unboxed into a copy.
            midletsAttList.SetByIndex(midletsAttList.IndexOfKey(key), val);
        }
        /// <summary>
        /// Removes row index and shifts the later entries down one number. With MIDlet-1 to
        /// MIDlet-4 and index 1, MIDlet-2 is removed, then MIDlet-3 becomes MIDlet-2 and MIDlet-4
        /// becomes MIDlet-3. Each step adds the new key before removing the old one, so Count stays
        /// fixed during the loop and the target key is always free.
        /// </summary>
        internal void RemoveMIDletsAttribute(int index)
        {
            string key = MIDLETS_BASE + (index + 1).ToString();
            midletsAttList.Remove(key);
            int loop;
            MIDletsAttribute val;
            for (loop = index; loop < midletsAttList.Count; loop++)
            {
                key = MIDLETS_BASE + (loop + 2).ToString();
                val = (MIDletsAttribute)midletsAttList[key];
                string newKey = MIDLETS_BASE + (loop + 1).ToString() ;
                midletsAttList.Add(newKey, val);
                midletsAttList.Remove(key);
            }
        }
        /// <summary>
        /// Swaps the values of row index with the row above (isUp) or the row below, while the keys
        /// stay put; index 2 moved up exchanges MIDlet-3 and MIDlet-2. The row must have a
        /// neighbour in that direction: moving row 0 up or the last row down finds no followKey,
        /// stores null in the current row and then throws on index -1.
        /// </summary>
        internal void ColumnMoveMIDletsAttribute(int index, bool isUp)
        {
            string key = MIDLETS_BASE + (index + 1).ToString();
            MIDletsAttribute currentVal = (MIDletsAttribute)midletsAttList[key];
            string followKey;
            if (isUp)
            {
                followKey = MIDLETS_BASE + (index).ToString();
            }
            else
            {
                followKey = MIDLETS_BASE + (index + 2).ToString();
            }
            MIDletsAttribute followVal = (MIDletsAttribute)midletsAttList[followKey];

            int currentIndex = midletsAttList.IndexOfKey(key);
            midletsAttList.SetByIndex(currentIndex, followVal);
            currentIndex = midletsAttList.IndexOfKey(followKey);
            midletsAttList.SetByIndex(currentIndex, currentVal);
        }



        /// <summary>
        /// Returns false as soon as any required value is the empty string. The default jar size
        /// "0" counts as filled, but keys absent from both parsed files do not.
        /// </summary>
        internal bool DoMustAttributeCheck()
        {
            int loop, totalAttCount = mustAttList.Count;
            for (loop = 0; loop < totalAttCount; loop++)
            {
                if ( ((string)mustAttList[mustAttList.GetKey(loop)]).Length < 1 )
                {
                    return false;
                }
            }
            return true;
        }

        

        /// <summary>
        /// Rebuilds all lists from a JAD and then a MANIFEST, reading each with the system default
        /// encoding. Each line is split at its first ": " into key and value, and lines without it
        /// are ignored. Any exception while reading a file, such as a missing file, is swallowed
        /// and keeps what was read so far, and the MANIFEST is still read. The JAD wins for its
        /// five required keys, MIDlet-n entries and user keys, while the MANIFEST, read second,
        /// overwrites optional values, Profile and Configuration.
        /// </summary>
        internal void DoParse(string jadPath, string manifestPath)
        {
            Clear();

            StreamReader sr = null;
            string line;
            int colonIndex;
            string key;
            string val;
            string[] mSplit;
            MIDletsAttribute mVal;

            try
            {
                sr = new StreamReader(File.OpenRead(jadPath), System.Text.Encoding.Default);
                while ((line = sr.ReadLine()) != null)
                {
                    // Only the first occurrence counts, so a value may itself hold ": ":
                    // "MIDlet-Description: Note: beta" gives the value "Note: beta".
                    colonIndex = line.IndexOf(": ");
                    if (colonIndex > -1)
                    {
                        key = line.Substring(0, colonIndex);
                        val = ""; 
                        if (line.Length > colonIndex + 2)
                        {
                            val = line.Substring(colonIndex + 2, line.Length - (colonIndex + 2));
                        }

                        // keyを判別して、ハッシュに登録
                        if (mustAttList.Contains(key))
                        {
                            mustAttList.SetByIndex(mustAttList.IndexOfKey(key), val);
                        }
                        else if (mayAttList.Contains(key))
                        {
                            mayAttList.SetByIndex(mayAttList.IndexOfKey(key), val);
                        }
                        else if(IsMIDletsAttribute(key))
                        {
                            // An entry needs exactly three comma-separated parts, each trimmed, so
                            // "Game, /i.png, Game" gives a name, icon and class. Fewer or more
                            // parts, such as a comma inside the name, drop the line.
                            mSplit = val.Split(new char[] { ',' });
                            switch (mSplit.Length)
                            {
                                case 0:
                                case 1:
                                case 2:
                                    break;
                                case 3:
                                    mVal = new MIDletsAttribute(mSplit[0].Trim(), mSplit[1].Trim(), mSplit[2].Trim());
                                    // A repeated MIDlet-n key makes Add throw, and the catch below
                                    // takes it, ending the JAD read at that line; the same holds
                                    // for a repeated user key.
                                    midletsAttList.Add(key, mVal);
                                    break;
                            }
                        }
                        else
                        {
                            userAttList.Add(key, val);
                        }
                    }
                }

                // Clearing sr after closing keeps the finally block from closing it a second time.
                sr.Close();
                sr = null;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }


            try
            {

                sr = new StreamReader(File.OpenRead(manifestPath), System.Text.Encoding.Default);
                while ((line = sr.ReadLine()) != null)
                {
                    colonIndex = line.IndexOf(": ");
                    if (colonIndex > -1)
                    {
                        key = line.Substring(0, colonIndex);
                        // The JAD copy of the five JAD-only keys is kept, so the MANIFEST line is
                        // skipped before its value is parsed.
                        bool isJadOnly = false;
                        int subLoop;
                        for (subLoop = 0; subLoop < MUST_INDEX_4_JAD.Length; subLoop++)
                        {
                            if (key.Equals(MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_JAD[subLoop]]))
                            {
                                isJadOnly = true;
                                break;
                            }
                        }
                        if (isJadOnly)
                        {
                            continue;
                        }

                        val = "";
                        if (line.Length > colonIndex + 2)
                        {
                            val = line.Substring(colonIndex + 2, line.Length - (colonIndex + 2));
                        }

                        // keyを判別して、ハッシュに登録
                        if (mustAttList.Contains(key))
                        {
                            mustAttList.SetByIndex(mustAttList.IndexOfKey(key), val);
                        }
                        else if (mayAttList.Contains(key))
                        {
                            mayAttList.SetByIndex(mayAttList.IndexOfKey(key), val);
                        }
                        else if (IsMIDletsAttribute(key))
                        {
                            // A MIDlet-n entry already read from the JAD is kept; a new one still
                            // needs exactly three parts.
                            if (midletsAttList.Contains(key))
                            {
                                continue;
                            }
                            mSplit = val.Split(new char[] { ',' });
                            switch (mSplit.Length)
                            {
                                case 0:
                                case 1:
                                case 2:
                                    break;
                                case 3:
                                    mVal = new MIDletsAttribute(mSplit[0].Trim(), mSplit[1].Trim(), mSplit[2].Trim());
                                    midletsAttList.Add(key, mVal);
                                    break;
                            }
                        }
                        else
                        {
                            // User keys from the JAD win, and only keys not yet present are added,
                            // so a duplicate here does not throw.
                            if (!userAttList.Contains(key))
                            {
                                userAttList.Add(key, val);
                            }
                        }
                    }
                }

                sr.Close();
                sr = null;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

        }



        /// <summary>
        /// Same as the four-argument form, without the two extra required lines.
        /// </summary>
        internal void DoJADWrite(string path, bool isUTF8, bool isLineBreak2LF)
        {
            DoJADWrite(path, isUTF8, false, isLineBreak2LF);
        }

        /// <summary>
        /// Writes the lines in this order: MIDlet-n entries in key order, such as "MIDlet-1: Foo,
        /// /icon.png, Foo"; the five JAD required keys in array order; optionally Profile and
        /// Configuration; the non-empty optional keys; and last every user key, even when empty.
        /// </summary>
        internal void DoJADWrite(string path, bool isUTF8, bool isAddAttribute4KDDI, bool isLineBreak2LF)
        {
            try
            {
                string CRLF = (isLineBreak2LF) ? "\n" : "\r\n" ;

                FileInfo fi = new FileInfo(path);
                // Deleting first matters because File.OpenWrite does not truncate, so a shorter
                // new text would leave the old file's trailing bytes behind.
                if (fi.Exists)
                {
                    fi.Delete();
                }
                StringBuilder outputSt = new StringBuilder();


                int size;
                // MIDlet-*
                size = midletsAttList.Count;
                int loop;
                string key;
                MIDletsAttribute val;
                for (loop = 0; loop < size; loop++)
                {
                    key = (string)midletsAttList.GetKey(loop);
                    val = (MIDletsAttribute)midletsAttList[key];
                    outputSt.Append(key + ": " + val.name + ", " + val.icon + ", " + val.cla + CRLF);
                }


                // must attribute
                size = MUST_INDEX_4_JAD.Length;
                for (loop = 0; loop < size; loop++)
                {
                    string strLine = MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_JAD[loop]] + ": ";
                    // A missing key still writes a line such as "MIDlet-Name: " with an empty
                    // value.
                    if (mustAttList.Contains(MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_JAD[loop]]))
                    {
                        strLine += mustAttList[MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_JAD[loop]]];
                    }
                    outputSt.Append(strLine + CRLF);
                }

                // With the extra-attribute flag set, the JAD also carries Profile and
                // Configuration (indices 5 and 6), which otherwise appear only in the MANIFEST.
                if (isAddAttribute4KDDI)
                {
                    outputSt.Append(MUST_TOTAL_ATTRIBUTES[5] + ": " + mustAttList[MUST_TOTAL_ATTRIBUTES[5]] + CRLF);
                    outputSt.Append(MUST_TOTAL_ATTRIBUTES[6] + ": " + mustAttList[MUST_TOTAL_ATTRIBUTES[6]] + CRLF);
                }

                // may attribute
                size = mayAttList.Count;
                string mKey, mVal;
                for (loop = 0; loop < size; loop++)
                {
                    mKey = (string)mayAttList.GetKey(loop);
                    mVal = (string)mayAttList[mKey];
                    // Empty optional values are left out, while user values below are written even
                    // when empty.
                    if (mVal.Length > 0)
                    {
                        outputSt.Append(mKey + ": " + mVal + CRLF);
                    }
                }

                // user attribute
                size = userAttList.Count;
                for (loop = 0; loop < size; loop++)
                {
                    string keyValue = (string)userAttList.GetKey(loop);
                    outputSt.Append(keyValue + ": " + userAttList[keyValue] + CRLF);
                }

                if (isUTF8)
                {
                    DoWrite4UTF8Encode(path, outputSt.ToString());
                }
                else
                {
                    DoWrite4DefaultEncode(path, outputSt.ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Uses the same layout as DoJADWrite but with required keys 2 to 6, so Jar-Size and
        /// Jar-URL are left out; user keys are written only when isAddUserAttr is set.
        /// </summary>
        internal void DoMANIFESTWrite(string path, bool isUTF8, bool isAddUserAttr, bool isLineBreak2LF)
        {
            try
            {
                string CRLF = (isLineBreak2LF) ? "\n" : "\r\n";

                FileInfo fi = new FileInfo(path);
                if (fi.Exists)
                {
                    fi.Delete();
                }
                StringBuilder outputSt = new StringBuilder();


                int size;
                // MIDlet-*
                size = midletsAttList.Count;
                int loop;
                string key;
                MIDletsAttribute val;
                for (loop = 0; loop < size; loop++)
                {
                    key = (string)midletsAttList.GetKey(loop);
                    val = (MIDletsAttribute)midletsAttList[key];
                    outputSt.Append(key + ": " + val.name + ", " + val.icon + ", " + val.cla + CRLF);
                }


                // must attribute
                size = MUST_INDEX_4_MANIFEST.Length;
                for (loop = 0; loop < size; loop++)
                {
                    string strLine = MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_MANIFEST[loop]] + ": ";
                    if (mustAttList.Contains(MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_MANIFEST[loop]]))
                    {
                        strLine += mustAttList[MUST_TOTAL_ATTRIBUTES[MUST_INDEX_4_MANIFEST[loop]]];
                    }
                    outputSt.Append(strLine + CRLF);
                }

                // may attribute
                size = mayAttList.Count;
                string mKey, mVal;
                for (loop = 0; loop < size; loop++)
                {
                    mKey = (string)mayAttList.GetKey(loop);
                    mVal = (string)mayAttList[mKey];
                    if (mVal.Length > 0)
                    {
                        outputSt.Append(mKey + ": " + mVal + CRLF);
                    }
                }

                // user attribute
                
                if (isAddUserAttr)
                {
                    size = userAttList.Count;
                    for (loop = 0; loop < size; loop++)
                    {
                        string keyValue = (string)userAttList.GetKey(loop);
                        outputSt.Append(keyValue + ": " + userAttList[keyValue] + CRLF);
                    }
                }

                if (isUTF8)
                {
                    DoWrite4UTF8Encode(path, outputSt.ToString());
                }
                else
                {
                    DoWrite4DefaultEncode(path, outputSt.ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the text through a StreamWriter in the system default encoding. The writer is
        /// closed in finally even when Write fails, and the error still reaches the caller.
        /// </summary>
        private void DoWrite4DefaultEncode(string path, string writeSt)
        {
                StreamWriter sw = null;
                try
                {
                    sw = new StreamWriter(File.OpenWrite(path), System.Text.Encoding.Default);
                    sw.Write(writeSt);
                    sw.Flush();
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
        }

        /// <summary>
        /// Encodes the whole text to UTF-8 bytes in one go. GetBytes adds no byte order mark, so
        /// the file starts directly with the first line.
        /// </summary>
        private void DoWrite4UTF8Encode(string path, string writeSt)
        {
            FileStream fs = null;
            try
            {
                fs = File.OpenWrite(path);
                UTF8Encoding encoder = new UTF8Encoding();
                byte[] writeBytes = encoder.GetBytes(writeSt);
                fs.Write(writeBytes, 0, writeBytes.Length);
                fs.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }



        /// <summary>
        /// Stores the jar length as decimal text under MIDlet-Jar-Size, so 12345 becomes "12345".
        /// Call it before DoJADWrite so the written size is the real one.
        /// </summary>
        internal void SetMIDletSize4Build(long size)
        {
            mustAttList.SetByIndex(mustAttList.IndexOfKey(MUST_TOTAL_ATTRIBUTES[0]), size.ToString());
        }
    }
}
