/*
 * Unpacks zip data, from a byte array or a stream, into a lazily produced sequence of name and
 * byte-content pairs. It uses SharpZipLib's ZipInputStream with an optional password. Names are
 * reduced to the file name without folders. The iterators only run as the caller enumerates, and
 * the streams are disposed when enumeration finishes or is abandoned.
 */
using UnityEngine;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.IO;
[ExecuteInEditMode]
public class ReadZipDate : MonoBehaviour
{

    /// <summary>
    /// One unpacked entry: its file name and its uncompressed bytes.
    /// </summary>
    public struct UnZipDate
    {
        public string name;
        public byte[] date;
    }

    /// <summary>
    /// Same as the two-argument overload, with no password set.
    /// </summary>
    public static IEnumerable<UnZipDate> GetUnZipDate(byte[] ZipBytes)
    {
        return GetUnZipDate(ZipBytes, null);
    }

    public static IEnumerable<UnZipDate> GetUnZipDate(byte[] ZipBytes, string password)
    {
        using (Stream fs = new MemoryStream(ZipBytes))
        {
            using (ZipInputStream s = new ZipInputStream(fs))
            {
                if (password != null)
                {
                    s.Password = password;
                }

                ZipEntry theEntry;
                // Entries that are not files, such as directories, are skipped.
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    if (!theEntry.IsFile)
                    {
                        continue;
                    }
                    // An entry with zero compressed size or an unusable size ends the whole
                    // enumeration, not just that entry. The int.MaxValue bound matters because the
                    // size is cast to int for the read.
                    if (theEntry.CompressedSize == 0 || theEntry.Size < 0 || theEntry.Size > int.MaxValue)
                    {
                        break;
                    }
                    UnZipDate uzd=new UnZipDate();
                    // Path.GetFileName drops directory parts, so entries with the same name in
                    // different folders collide in callers' name-keyed caches.
                    uzd.name=Path.GetFileName(theEntry.Name);
                    // 解压出来
                    try
                    {
                        byte[] bufferArray = new byte[theEntry.Size];
                        // Reads until the buffer is full, as one Read may return fewer bytes.
                        s.ReadExactly(bufferArray, 0, (int)theEntry.Size);
                        uzd.date= bufferArray;
                    }
                    catch(System.Exception ex)
                    {
                        Debug.Log(ex);
                        Debug.Log(theEntry.Size);
                        // An entry that could not be read is skipped.
                        continue;
                    }                       
                    yield return uzd;
                }
                s.Close();
            }
            fs.Close();
        }
    }

    /// <summary>
    /// The same loop as the byte-array overload, but reading from a stream the caller supplies.
    /// </summary>
    public static IEnumerable<UnZipDate> GetUnZipDate(Stream fs, string password)
    {
        using (ZipInputStream s = new ZipInputStream(fs))
        {
            if (password != null)
            {
                s.Password = password;
            }

            ZipEntry theEntry;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                if (!theEntry.IsFile)
                {
                    continue;
                }
                if (theEntry.CompressedSize == 0 || theEntry.Size < 0 || theEntry.Size > int.MaxValue)
                {
                    break;
                }
                UnZipDate uzd = new UnZipDate();
                uzd.name = Path.GetFileName(theEntry.Name);
                // 解压出来
                try
                {
                    // The same full read as the byte-array overload, with the buffer sized from
                    // the entry header.
                    byte[] bufferArray = new byte[theEntry.Size];
                    s.ReadExactly(bufferArray, 0, (int)theEntry.Size);
                    uzd.date = bufferArray;
                }
                catch (System.Exception ex)
                {
                    Debug.Log(ex);
                    Debug.Log(theEntry.Size);
                    continue;
                }
                yield return uzd;
            }
            s.Close();
        }
    }
}
