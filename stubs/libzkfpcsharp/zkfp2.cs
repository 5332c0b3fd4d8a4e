// Stand-in for the fingerprint reader SDK's zkfp2 class and the one reader it drives (the device is
// not to be had here). A finger is put on the reader with PlaceFinger, the image it leaves and its
// template; the next AcquireFingerprint reads it once, otherwise it reports no finger. A template
// is TemplateLength bytes (longer buffers are read that far). Two templates are of the same finger
// when at least half their bytes agree; the score is the share of agreeing bytes, 0 to 100.
using System;
using System.Collections.Generic;

namespace libzkfpcsharp
{
    public class zkfp2
    {
        /// <summary>
        /// Size of the reader's image in pixels, one grey byte per pixel.
        /// </summary>
        public const int ImageWidth = 250;
        public const int ImageHeight = 300;
        /// <summary>
        /// Bytes in one template.
        /// </summary>
        public const int TemplateLength = 512;

        private const int MATCH_THRESHOLD = 50;
        private const int ERR_FAIL = -1;
        private const int ERR_NO_FINGER = -2;
        private const int ERR_NO_MATCH = -3;

        private static readonly IntPtr deviceHandle = new IntPtr(1);
        private static readonly object sync = new object();
        private static bool isInit = false;
        private static bool isOpen = false;
        private static byte[] fingerImage = null;
        private static byte[] fingerTemplate = null;
        private static int nextDB = 1;
        private static readonly Dictionary<IntPtr, SortedDictionary<int, byte[]>> dbs = new Dictionary<IntPtr, SortedDictionary<int, byte[]>>();

        /// <summary>
        /// Puts a finger on the reader: the image it leaves and its template. It stays there until
        /// read once.
        /// </summary>
        public static void PlaceFinger(byte[] image, byte[] template)
        {
            if (image == null || template == null || template.Length != TemplateLength)
            {
                throw new ArgumentException("An image and a template of " + TemplateLength + " bytes are needed.");
            }
            lock (sync)
            {
                fingerImage = (byte[])image.Clone();
                fingerTemplate = (byte[])template.Clone();
            }
        }

        public static int Init()
        {
            lock (sync)
            {
                isInit = true;
            }
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static int Terminate()
        {
            lock (sync)
            {
                isInit = false;
                isOpen = false;
                dbs.Clear();
            }
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static int GetDeviceCount()
        {
            lock (sync)
            {
                return isInit ? 1 : 0;
            }
        }

        public static IntPtr OpenDevice(int index)
        {
            lock (sync)
            {
                if (!isInit || index != 0)
                {
                    return IntPtr.Zero;
                }
                isOpen = true;
                return deviceHandle;
            }
        }

        public static int CloseDevice(IntPtr devHandle)
        {
            lock (sync)
            {
                if (!IsOpen(devHandle))
                {
                    return ERR_FAIL;
                }
                isOpen = false;
                return zkfperrdef.ZKFP_ERR_OK;
            }
        }

        /// <summary>
        /// Parameter 1 is the image width, 2 its height, each as a four-byte int.
        /// </summary>
        public static int GetParameters(IntPtr devHandle, int code, byte[] paramValue, ref int size)
        {
            lock (sync)
            {
                if (!IsOpen(devHandle) || paramValue == null || paramValue.Length < 4 || size < 4 || (code != 1 && code != 2))
                {
                    return ERR_FAIL;
                }
            }
            BitConverter.GetBytes(code == 1 ? ImageWidth : ImageHeight).CopyTo(paramValue, 0);
            size = 4;
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static bool ByteArray2Int(byte[] buf, ref int value)
        {
            if (buf == null || buf.Length < 4)
            {
                return false;
            }
            value = BitConverter.ToInt32(buf, 0);
            return true;
        }

        /// <summary>
        /// Reads the finger lying on the reader into the image buffer and the template buffer and
        /// sets size to the template's length. The finger is then taken off.
        /// </summary>
        public static int AcquireFingerprint(IntPtr devHandle, byte[] imgBuffer, byte[] template, ref int size)
        {
            lock (sync)
            {
                if (!IsOpen(devHandle) || imgBuffer == null || !IsTemplate(template) || size < TemplateLength)
                {
                    return ERR_FAIL;
                }
                if (fingerTemplate == null)
                {
                    return ERR_NO_FINGER;
                }
                Array.Copy(fingerImage, imgBuffer, Math.Min(fingerImage.Length, imgBuffer.Length));
                Array.Copy(fingerTemplate, template, TemplateLength);
                size = TemplateLength;
                fingerImage = null;
                fingerTemplate = null;
                return zkfperrdef.ZKFP_ERR_OK;
            }
        }

        public static IntPtr DBInit()
        {
            lock (sync)
            {
                if (!isInit)
                {
                    return IntPtr.Zero;
                }
                IntPtr dbHandle = new IntPtr(nextDB++);
                dbs[dbHandle] = new SortedDictionary<int, byte[]>();
                return dbHandle;
            }
        }

        public static int DBFree(IntPtr dbHandle)
        {
            lock (sync)
            {
                return dbs.Remove(dbHandle) ? zkfperrdef.ZKFP_ERR_OK : ERR_FAIL;
            }
        }

        public static int DBClear(IntPtr dbHandle)
        {
            lock (sync)
            {
                SortedDictionary<int, byte[]> db;
                if (!dbs.TryGetValue(dbHandle, out db))
                {
                    return ERR_FAIL;
                }
                db.Clear();
                return zkfperrdef.ZKFP_ERR_OK;
            }
        }

        public static int DBAdd(IntPtr dbHandle, int fid, byte[] template)
        {
            lock (sync)
            {
                SortedDictionary<int, byte[]> db;
                if (!dbs.TryGetValue(dbHandle, out db) || !IsTemplate(template))
                {
                    return ERR_FAIL;
                }
                byte[] copy = new byte[TemplateLength];
                Array.Copy(template, copy, TemplateLength);
                db[fid] = copy;
                return zkfperrdef.ZKFP_ERR_OK;
            }
        }

        /// <summary>
        /// Finds the DB template of the same finger with the best score.
        /// </summary>
        public static int DBIdentify(IntPtr dbHandle, byte[] template, ref int fid, ref int score)
        {
            lock (sync)
            {
                SortedDictionary<int, byte[]> db;
                if (!dbs.TryGetValue(dbHandle, out db) || !IsTemplate(template))
                {
                    return ERR_FAIL;
                }
                int bestScore = MATCH_THRESHOLD - 1;
                foreach (KeyValuePair<int, byte[]> entry in db)
                {
                    int s = Score(template, entry.Value);
                    if (s > bestScore)
                    {
                        fid = entry.Key;
                        score = bestScore = s;
                    }
                }
                return bestScore < MATCH_THRESHOLD ? ERR_NO_MATCH : zkfperrdef.ZKFP_ERR_OK;
            }
        }

        /// <summary>
        /// Returns the score of two templates of the same finger, 0 for different fingers, or an
        /// error code.
        /// </summary>
        public static int DBMatch(IntPtr dbHandle, byte[] template1, byte[] template2)
        {
            lock (sync)
            {
                if (!dbs.ContainsKey(dbHandle) || !IsTemplate(template1) || !IsTemplate(template2))
                {
                    return ERR_FAIL;
                }
            }
            int s = Score(template1, template2);
            return s >= MATCH_THRESHOLD ? s : 0;
        }

        /// <summary>
        /// Merges three presses of one finger into one template, byte by byte the value at least
        /// two presses agree on, and sets regTempLen to its length.
        /// </summary>
        public static int DBMerge(IntPtr dbHandle, byte[] temp1, byte[] temp2, byte[] temp3, byte[] regTemp, ref int regTempLen)
        {
            lock (sync)
            {
                if (!dbs.ContainsKey(dbHandle) || !IsTemplate(temp1) || !IsTemplate(temp2) || !IsTemplate(temp3) || !IsTemplate(regTemp))
                {
                    return ERR_FAIL;
                }
            }
            if (Score(temp1, temp2) < MATCH_THRESHOLD || Score(temp1, temp3) < MATCH_THRESHOLD || Score(temp2, temp3) < MATCH_THRESHOLD)
            {
                return ERR_NO_MATCH;
            }
            for (int i = 0; i < TemplateLength; i++)
            {
                regTemp[i] = temp2[i] == temp3[i] ? temp2[i] : temp1[i];
            }
            regTempLen = TemplateLength;
            return zkfperrdef.ZKFP_ERR_OK;
        }

        public static string BlobToBase64(byte[] blob, int len)
        {
            return Convert.ToBase64String(blob, 0, len);
        }

        /// <summary>
        /// Returns null for a string that is not Base64.
        /// </summary>
        public static byte[] Base64ToBlob(string base64)
        {
            try
            {
                return Convert.FromBase64String(base64);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static bool IsOpen(IntPtr devHandle)
        {
            return isInit && isOpen && devHandle == deviceHandle;
        }

        private static bool IsTemplate(byte[] template)
        {
            return template != null && template.Length >= TemplateLength;
        }

        private static int Score(byte[] template1, byte[] template2)
        {
            int same = 0;
            for (int i = 0; i < TemplateLength; i++)
            {
                if (template1[i] == template2[i])
                {
                    same++;
                }
            }
            return same * 100 / TemplateLength;
        }
    }
}
