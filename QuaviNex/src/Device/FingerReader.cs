/*
 * Drives a ZKTeco fingerprint reader through the zkfp2 SDK for enrolment, 1:N identification and
 * 1:1 verification. Calls must come in order: InitLibrary, then OpenDevice, which allocates the
 * buffers and starts a background capture thread, then one of EnrollFingerprint,
 * IdentifyFingerprint or VerifyFingerprint to set the mode flags. On each capture the thread
 * overwrites FPBuffer and CapTmp and passes the mode flags to the callback. RegisteredFingerprints
 * and IdentifyFingerprintsInDB work on whatever template is in CapTmp at that moment. CloseDevice
 * stops the thread and releases the handles, and FreeLibrary terminates the SDK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using libzkfpcsharp;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using QuaviNex.Log;


namespace QuaviNex.Device
{
    /// <summary>
    /// ZKTeco 指纹读取仪操作类
    /// 读取指纹的C#程序的说明：
    /// 安装fingerprint reader读取指纹仪的驱动；
    /// 调用fingerprint sensor compare sdk里提供的api：
    /// 1、指纹注册-> 注册流程：初始化库--》获得/打开设备--》按一次指纹生成指纹模板--》再按一次（此时已产生两个指纹模板）--》第三次按（此时已产生了三个指纹模板）--》利用两两生成的指纹模板，
    /// 在此次生成第三个指纹模板（此时产生四个指纹模板）--》加入指纹库；==》将指纹数据转换成Base64格式的一个字符串返回。
    /// 2、指纹验证 -》 验证流程：初始化库--》获得/打开设备--》按一次指纹生成指纹模板，进行1：1，看生成的指纹指纹是否相似，返回相似度分数。
    /// 关于指纹识别更详细的信息请看 http://www.zkteco.cn/product/fingerprint_more/ZK9500.htm
    /// </summary>
    public class FingerReader
    {
        /// <summary>
        /// 注册指纹需指纹按三次，因此需要三个指纹模板来生成一个最终的指纹模板
        /// </summary>
        private const int REGISTER_FINGER_COUNT = 3;

        /// <summary>
        /// Raw image from the last capture. It stays null until OpenDevice sizes it, so
        /// GetCurrentFingerprintsImage returns null before the device is opened.
        /// </summary>
        private byte[] FPBuffer;
        /// <summary>
        /// Device handle set by OpenDevice and used by every capture. It stays IntPtr.Zero if
        /// opening fails.
        /// </summary>
        private IntPtr mDevHandle = IntPtr.Zero;
        /// <summary>
        /// Handle of the SDK's in-memory template database. It holds enrolled or loaded templates
        /// and is cleared on every mode switch.
        /// </summary>
        private IntPtr mDBHandle = IntPtr.Zero;

        /// <summary>
        /// zkfp 库是否初始化了，true：已经初始化了，false：没有初始化
        /// </summary>
        private bool m_bIsInit = false;
        /// <summary>
        /// 设备是否打开了，true：已经打开了，false：没有打开
        /// </summary>
        private bool m_bIsOpenDevice = false;
        /// <summary>
        /// Stop flag polled by the DoCapture loop. OpenDevice clears it before starting the thread,
        /// and CloseDevice sets it.
        /// </summary>
        private bool m_bIsTimeToDie = false;
        /// <summary>
        /// true：正在注册，false：没有注册
        /// </summary>
        private bool m_bIsRegister = false;

        /// <summary>
        /// true：识别过程，false：注册 或 匹配过程
        /// </summary>
        private bool m_bIdentify = true;
        /// <summary>
        /// 已经注册了几次计数
        /// </summary>
        private int RegisterCount = 0;
        /// <summary>
        /// One template per enrolment press, indexed by RegisterCount. The 2048-byte arrays are
        /// allocated in OpenDevice.
        /// </summary>
        private byte[][] RegTmps = new byte[REGISTER_FINGER_COUNT][];
        /// <summary>
        /// Holds the merged template after enrolment. In verify mode it is replaced by the template
        /// passed to VerifyFingerprint, so each enrolment starts with a new buffer of full size.
        /// </summary>
        private byte[] RegTmp = new byte[2048];
        /// <summary>
        /// Template from the most recent successful capture. cbCapTmp holds its actual length.
        /// </summary>
        private byte[] CapTmp = new byte[2048];

        /// <summary>
        /// In/out size for AcquireFingerprint. It is reset to 2048 before each call because the SDK
        /// writes the real template length back into it.
        /// </summary>
        private int cbCapTmp = 2048;
        /// <summary>
        /// Length of the merged template in RegTmp. DBMerge sets it, and BlobToBase64 uses it.
        /// </summary>
        private int cbRegTmp = 0;
        /// <summary>
        /// Next ID given to DBAdd. It starts at 1, so in identify mode ID k corresponds to list
        /// index k-1.
        /// </summary>
        private int iFid = 1;

        /// <summary>
        /// Image size in pixels, read from the device in OpenDevice and used to size FPBuffer and
        /// build the bitmap.
        /// </summary>
        private int mfpWidth = 0;
        private int mfpHeight = 0;

        /// <summary>
        /// 加入指纹库中的所有指纹，通过指纹界面开关返回的该全局成员变量被撑起，
        /// 在匹配用户指纹时，先把指纹灌入指纹库中，在匹配。
        /// </summary>
        private List<string> m_listStrFingerprintBase64 = new List<string>();

        /// <summary>
        /// 注册或识别指纹的界面内容
        /// </summary>
        /// <param name="bIsRegister">注册指纹，true：处于注册指纹状态，false：处于其他状态</param>
        /// <param name="bIdentify">识别指纹，true：处于识别指纹状态，false：处于其他状态</param>
        public delegate void CapturedFingerprintDataOKDelegate(bool bIsRegister, bool bIdentify);
        /// <summary>
        /// 指纹界面。
        /// </summary>
        public CapturedFingerprintDataOKDelegate delegateCapturedFingerprintDataOK = null;

        /// <summary>
        /// 注册指纹时，当指纹不合法，给出一个返回值
        /// </summary>
        public enum RegisteredReturnCode
        {
            /// <summary>
            /// 注册指纹,失败
            /// </summary>
            RegisteredFail = -1,
            /// <summary>
            /// 注册指纹,成功
            /// </summary>
            RegisteredOK = 0,
            /// <summary>
            /// 注册指纹,指纹已经注册
            /// </summary>
            RegisteredAlreadyRegister = 1,
            /// <summary>
            /// 注册指纹,指纹不合法
            /// </summary>
            RegisteredDifferentFingers = 2,
            /// <summary>
            /// 注册指纹,指纹按压次数不对
            /// </summary>
            RegisteredRegisterCountNotThreeTimes = 3
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="delegateCapturedData">弹出注册或识别指纹对话框回调函数</param>
        public FingerReader(CapturedFingerprintDataOKDelegate delegateCapturedData)
        {
            // The callback may be null. DoCapture checks for null before invoking it.
            this.delegateCapturedFingerprintDataOK = delegateCapturedData;
        }

        #region 属性 读写方法

        /// <summary>
        /// 返回库初始化是否成功
        /// </summary>
        public bool IsInit
        {
            get
            {
                return this.m_bIsInit;
            }
        }

        /// <summary>
        /// 返回设备是否打开了
        /// </summary>
        public bool IsOpenDevice
        { 
            get
            {
                return this.m_bIsOpenDevice;
            }
        }

        #endregion

        /// <summary>
        /// 初始化一个Finger reader库
        /// 说明：使用这个设备，首先要初始化系统库！
        /// </summary>
        /// <returns>
        /// 返回初始化成功后，其包含的设备个数
        /// </returns>
        public int InitLibrary()
        {
            // Returns the number of connected readers, or 0 on any failure. m_bIsInit only becomes
            // true when at least one device is found.
            LogHelper.WriteDebugLog(typeof(FingerReader), "InitLibrary()");

            int iRecvDeviceCount = 0;
            int iRet = zkfperrdef.ZKFP_ERR_OK;
            if ((iRet = zkfp2.Init()) == zkfperrdef.ZKFP_ERR_OK)
            {
                int nCount = zkfp2.GetDeviceCount();
                if (nCount > 0)
                {
                    iRecvDeviceCount = nCount;
                    this.m_bIsInit = true;
                }
                else
                {
                    // If Init succeeds but finds no device, the SDK is terminated again, so the
                    // library is not left half-initialised while m_bIsInit stays false.
                    zkfp2.Terminate();
                    MessageBox.Show("No device connected!");
                }
            }
            else
            {
                LogHelper.WriteInfoLog(typeof(FingerReader), "Initialize fail, ret=" + iRet + " !");
            }
            LogHelper.WriteInfoLog(typeof(FingerReader), "Init Library GetDeviceCount = " + iRecvDeviceCount);
            return iRecvDeviceCount;
        }

        /// <summary>
        /// Acts only when initialised. It also clears cbRegTmp and the loaded Base64 list. It does
        /// not touch the device or database handles; CloseDevice releases those.
        /// </summary>
        public void FreeLibrary()
        {
            LogHelper.WriteInfoLog(typeof(FingerReader), "Free Library");
            if (this.m_bIsInit)
            {
                zkfp2.Terminate();
                this.cbRegTmp = 0;
                this.m_listStrFingerprintBase64.Clear();

                this.m_bIsInit = false;
            }
        }

        /// <summary>
        /// 打开指纹读取仪
        /// </summary>
        /// <param name="indexDevice">打开第i个指纹读取仪,一般这里为0</param>
        /// <returns>成功：返回true，失败：返回false</returns>
        public bool OpenDevice(int indexDevice)
        {
            LogHelper.WriteDebugLog(typeof(FingerReader), "OpenDevice(indexDevice = " + indexDevice + ")");
            bool bRet = false;
            // OpenDevice fails without calling the SDK unless InitLibrary has succeeded.
            if (!this.m_bIsInit)
            {
                return bRet;
            }

            if ((mDevHandle = zkfp2.OpenDevice(indexDevice)) == IntPtr.Zero)
            {
                MessageBox.Show("OpenDevice fail");
                return bRet;
            }
            // If the template database cannot be created, the device just opened is closed again
            // and its handle zeroed, so a failed open leaves nothing open.
            if ((mDBHandle = zkfp2.DBInit()) == IntPtr.Zero)
            {
                MessageBox.Show("Init DB fail");
                zkfp2.CloseDevice(mDevHandle);
                mDevHandle = IntPtr.Zero;
                return bRet;
            }
            bRet = true;

            this.m_bIsOpenDevice = true;

            // Enrolment state starts fresh for each opened device.
            RegisterCount = 0;
            cbRegTmp = 0;
            iFid = 1;
            for (int i = 0; i < REGISTER_FINGER_COUNT; i++)
            {
                RegTmps[i] = new byte[2048];
            }
            byte[] paramValue = new byte[4];
            int size = 4;

            zkfp2.GetParameters(mDevHandle, 1, paramValue, ref size);
            zkfp2.ByteArray2Int(paramValue, ref mfpWidth);

            // size is passed by ref and may be changed by GetParameters, so it is reset to 4
            // before the second query.
            size = 4;
            zkfp2.GetParameters(mDevHandle, 2, paramValue, ref size);
            zkfp2.ByteArray2Int(paramValue, ref mfpHeight);

            // One byte per pixel. For example, a 300 by 400 image needs a 120000-byte buffer.
            FPBuffer = new byte[mfpWidth * mfpHeight];

            // Must be cleared before the thread starts. Otherwise, after an earlier CloseDevice,
            // the new loop would exit immediately.
            this.m_bIsTimeToDie = false;
            Thread captureThread = new Thread(new ThreadStart(DoCapture));
            // As a background thread it does not keep the process alive on exit.
            captureThread.IsBackground = true;
            captureThread.Start();

            LogHelper.WriteInfoLog(typeof(FingerReader), "Open succ");


            return bRet;
        }

        /// <summary>
        /// 获取指纹模板函数
        /// </summary>
        private void DoCapture()
        {
            // Polls the reader until the stop flag is set. Each successful AcquireFingerprint
            // fills both the image (FPBuffer) and the template (CapTmp).
            while (!this.m_bIsTimeToDie)
            {
                LogHelper.WriteInfoLog(typeof(FingerReader), "Do Capture...");
                cbCapTmp = 2048;
                // The callback below runs on this capture thread, not the UI thread, so a WinForms
                // handler has to marshal UI work itself.
                int ret = zkfp2.AcquireFingerprint(mDevHandle, FPBuffer, CapTmp, ref cbCapTmp);
                if (ret == zkfp.ZKFP_ERR_OK)
                {
                    if (this.delegateCapturedFingerprintDataOK != null)
                    {
                        // 调用指纹对话框
                        this.delegateCapturedFingerprintDataOK.Invoke(this.m_bIsRegister, this.m_bIdentify);
                    }
                    System.Media.SystemSounds.Beep.Play();
                }
                // The 200 ms pause also follows failed acquisitions, which sets the polling
                // interval.
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// 生成指纹模板
        /// </summary>
        /// <param name="strRegBase64">已生成的指纹字符串</param>
        /// <returns>注册结果</returns>
        public RegisteredReturnCode RegisteredFingerprints(ref string strRegBase64)
        {
            // Handles one enrolment press. It rejects the finger if it is already in the database
            // or differs from the previous press, stores accepted presses, and merges the three
            // presses into one template on the third.
            LogHelper.WriteDebugLog(typeof(FingerReader), "RegisteredFingerprints(...)");

            RegisteredReturnCode ret = RegisteredReturnCode.RegisteredFail;

            int iRet = zkfperrdef.ZKFP_ERR_OK;

            int iIdentifiedFid = 0;
            int iIdentifiedScore = 0;

            // DBIdentify checks against whatever templates are currently in the database. A hit
            // ends this press with RegisteredAlreadyRegister.
            iRet = zkfp2.DBIdentify(mDBHandle, CapTmp, ref iIdentifiedFid, ref iIdentifiedScore);
            if (zkfperrdef.ZKFP_ERR_OK == iRet)
            {
                LogHelper.WriteInfoLog(typeof(FingerReader), "This finger was already register by " + iIdentifiedFid + "!");

                ret = RegisteredReturnCode.RegisteredAlreadyRegister;
                return ret;
            }
            // From the second press on, the new template must score above 0 against the previous
            // press. RegisterCount is not advanced on a mismatch, so the user can simply press
            // again.
            if (RegisterCount > 0 && zkfp2.DBMatch(mDBHandle, CapTmp, RegTmps[RegisterCount - 1]) <= 0)
            {
                LogHelper.WriteInfoLog(typeof(FingerReader), "Please press the same finger 3 times for the enrollment");
                ret = RegisteredReturnCode.RegisteredDifferentFingers;
                return ret;
            }

            Array.Copy(CapTmp, RegTmps[RegisterCount], cbCapTmp);

            // Trace: the first press takes the count from 0 to 1 and logs that 2 more presses are
            // needed. The third press takes it from 2 to 3, which triggers the merge.
            RegisterCount = (RegisterCount + 1);
            if (RegisterCount >= REGISTER_FINGER_COUNT)
            {
                RegisterCount = 0;
                // Short-circuit: DBAdd runs only if the merge succeeds. iRet keeps the code of
                // whichever call failed, for the log. The count is reset first, so a failed merge
                // needs three new presses.
                if (zkfperrdef.ZKFP_ERR_OK == (iRet = zkfp2.DBMerge(mDBHandle, RegTmps[0], RegTmps[1], RegTmps[2], RegTmp, ref cbRegTmp)) &&
                    zkfperrdef.ZKFP_ERR_OK == (iRet = zkfp2.DBAdd(mDBHandle, iFid, RegTmp)))
                {
                    iFid++;
                    LogHelper.WriteInfoLog(typeof(FingerReader), "enroll succ");
                    ret = RegisteredReturnCode.RegisteredOK;
                    // strRegBase64 is written only on success. On every other return path the
                    // caller's value is left as it was.
                    strRegBase64 = zkfp2.BlobToBase64(RegTmp, cbRegTmp);
                }
                else
                {
                    LogHelper.WriteInfoLog(typeof(FingerReader), "enroll fail, error code=" + iRet);
                    ret = RegisteredReturnCode.RegisteredFail;
                }

                // Enrolment mode ends after the third press whether or not the merge worked. A new
                // EnrollFingerprint call is needed to enrol again.
                m_bIsRegister = false;
                return ret;
            }
            else
            {
                LogHelper.WriteInfoLog(typeof(FingerReader), "You need to press the " + (REGISTER_FINGER_COUNT - RegisterCount) + " times fingerprint");

                // Returned for each of the first two accepted presses.
                ret = RegisteredReturnCode.RegisteredRegisterCountNotThreeTimes;
                return ret;
            }
        }

        /// <summary>
        /// 匹配一枚指纹，看该指纹在m_listStrFingerprintBase64中是否存在，如果存在匹配该指纹的索引。
        /// </summary>
        /// <param name="bIdentify">true:识别 指纹， false:匹配 指纹</param>
        /// <param name="strFingerprintBase64">已匹配的指纹字符串</param>
        /// <param name="alignmentScore">匹配得分</param>
        /// <returns>匹配成功返回true，失败返回false</returns>
        public bool IdentifyFingerprintsInDB(bool bIdentify, ref string strFingerprintBase64, ref int alignmentScore)
        {
            // Needs IdentifyFingerprint or VerifyFingerprint to have filled the list first.
            // Otherwise it returns false and leaves both ref arguments unchanged.
            if (this.m_listStrFingerprintBase64 == null || this.m_listStrFingerprintBase64.Count == 0)
            {
                return false;
            }
            LogHelper.WriteDebugLog(typeof(FingerReader), "IdentifyFingerprintsInDB(bIdentify = " + bIdentify + ", ...)");

            bool resMatch = false;

            int iRet;

            // true runs a 1:N search over the database. false runs a 1:1 comparison with RegTmp.
            if (bIdentify)
            {
                iRet = zkfperrdef.ZKFP_ERR_OK;
                int iIdentifiedFid = 1;

                int iIdentifiedScore = 0;

                iRet = zkfp2.DBIdentify(mDBHandle, CapTmp, ref iIdentifiedFid, ref iIdentifiedScore);
                if (zkfperrdef.ZKFP_ERR_OK == iRet)
                {
                    LogHelper.WriteInfoLog(typeof(FingerReader), "Identify succ, fid= " + iIdentifiedFid + ",score=" + iIdentifiedScore + "!");
                    // IdentifyFingerprint adds only accepted strings to the list, in the same
                    // order as their IDs, so ID 3 maps to list[2]. An ID outside the list leaves
                    // the result false even though the SDK reported a hit.
                    if (iIdentifiedFid > 0 && iIdentifiedFid <= this.m_listStrFingerprintBase64.Count)
                    {
                        //找到对应的指纹特征值
                        strFingerprintBase64 = m_listStrFingerprintBase64[iIdentifiedFid - 1];
                        alignmentScore = iIdentifiedScore;
                        resMatch = true;
                    }
                }
                else
                {
                    LogHelper.WriteInfoLog(typeof(FingerReader), "Identify fail, ret= " + iRet);
                    resMatch = false;
                }
            }
            else
            {
                // DBMatch returns the similarity score directly; a positive value counts as a
                // match. In this branch strFingerprintBase64 is not written.
                iRet = zkfp2.DBMatch(mDBHandle, CapTmp, RegTmp);
                if (0 < iRet)
                {
                    LogHelper.WriteInfoLog(typeof(FingerReader), "Match finger succ, score=" + iRet + "!");
                    alignmentScore = iRet;

                    resMatch = true;
                }
                else
                {
                    LogHelper.WriteInfoLog(typeof(FingerReader), "Match finger fail, ret= " + iRet);
                    resMatch = false;
                }
            }
            return resMatch;
        }

        /// <summary>
        /// 获取指纹Bitmap格式录像
        /// </summary>
        /// <returns>返回现在采集的指纹Bitmap格式录像</returns>
        public Bitmap GetCurrentFingerprintsImage()
        {
            LogHelper.WriteDebugLog(typeof(FingerReader), "GetCurrentFingerprintsImage()");
            if (this.FPBuffer == null)
            {
                return null;
            }
            MemoryStream fingerMS = new MemoryStream();
            // GetBitmap writes the image into fingerMS, which the Bitmap then decodes. GDI+ needs
            // that stream to stay open for the bitmap's lifetime, so it is not disposed here.
            BitmapFormat.GetBitmap(FPBuffer, mfpWidth, mfpHeight, ref fingerMS);
            
            Bitmap bmp = new Bitmap(fingerMS);
            return bmp;
        }

        /// <summary>
        /// 关闭指纹读取仪
        /// </summary>
        public void CloseDevice()
        {
            LogHelper.WriteDebugLog(typeof(FingerReader), "CloseDevice()");
            if (this.m_bIsOpenDevice)
            {
                // Sets the stop flag, then waits one second so the capture loop can leave its 200
                // ms sleep or acquire before the handles it uses are closed.
                this.m_bIsTimeToDie = true;
                this.iFid = 1;
                RegisterCount = 0;

                System.Threading.Thread.Sleep(1000);

                // The database is cleared and freed before the device is closed.
                zkfp2.DBClear(mDBHandle);
                zkfp2.DBFree(mDBHandle);
                zkfp2.CloseDevice(mDevHandle);

                this.m_bIsOpenDevice = false;
            }
        }

        /// <summary>
        /// 开始指纹识别过程
        /// </summary>
        /// <returns>正在识别指纹，true：正在注册（识别），false：没有进入状态</returns>
        public bool EnrollFingerprint()
        {
            LogHelper.WriteDebugLog(typeof(FingerReader), "EnrollFingerprint()");
            // Resets only when not already enrolling, so repeated calls mid-enrolment keep the
            // presses collected so far. It returns true in both cases. m_bIdentify is left
            // unchanged.
            if (!this.m_bIsRegister)
            {
                this.m_bIsRegister = true;
                RegisterCount = 0;
                cbRegTmp = 0;
                RegTmp = new byte[2048];
                // The database is cleared, so the duplicate check only sees templates added after
                // this point.
                zkfp2.DBClear(mDBHandle);

                LogHelper.WriteInfoLog(typeof(FingerReader), "Please press your finger 3 times!");
            }
            return this.m_bIsRegister;
        }

        /// <summary>
        /// 开始指纹匹配过程
        /// </summary>
        /// <param name="listStrFingerprintBase64">需匹配的所有指纹</param>
        /// <returns>所有指纹都加入指纹库返回true，否则返回false</returns>
        public bool IdentifyFingerprint(List<string> listStrFingerprintBase64)
        {
            LogHelper.WriteDebugLog(typeof(FingerReader), "IdentifyFingerprint(listStrFingerprintBase64 = " + listStrFingerprintBase64 + ")");
            bool resAdd = false;
            // A null or empty list returns false and leaves the mode flags and database unchanged.
            if (listStrFingerprintBase64 == null || listStrFingerprintBase64.Count == 0)
            {
                return resAdd;
            }
            this.m_bIdentify = true;
            this.m_bIsRegister = false;
            resAdd = true;
            int iRet = zkfperrdef.ZKFP_ERR_OK;
            // Resetting the ID and clearing both the database and the list keeps each database ID
            // aligned with a list position.
            this.iFid = 1;

            this.m_listStrFingerprintBase64.Clear();

            zkfp2.DBClear(mDBHandle);
            foreach (string s in listStrFingerprintBase64)
            {
                // Strings that fail to decode or that DBAdd rejects are skipped, and the others
                // continue. For example, [A, bad, C] gives A ID 1 at list[0] and C ID 2 at
                // list[1], and the method returns false.
                byte[] templateBlob = zkfp2.Base64ToBlob(s);
                if (templateBlob != null)
                {
                    if (zkfperrdef.ZKFP_ERR_OK == (iRet = zkfp2.DBAdd(mDBHandle, iFid, templateBlob)))
                    {
                        iFid++;
                        this.m_listStrFingerprintBase64.Add(s);
                    }
                    else
                    {
                        resAdd = false;
                    }
                }
                else
                {
                    resAdd = false;
                }
            }

            // Logs requested versus accepted counts, so partial loads can be seen.
            string strLog = String.Format("IdentifyFingerprint(listStrFingerprintBase64.Count = {0}), " +
                                                              "m_listStrFingerprintBase64.Count = {1}, " + 
                                                              "return {2}"
                                                              , listStrFingerprintBase64.Count
                                                              , m_listStrFingerprintBase64.Count
                                                              , resAdd);
            LogHelper.WriteDebugLog(typeof(FingerReader), strLog);
            LogHelper.WriteInfoLog(typeof(FingerReader), "Please press your finger!");
            return resAdd;
        }

        /// <summary>
        /// 开始指纹验证过程
        /// </summary>
        /// <param name="strFingerprintBase64">需验证的指纹</param>
        public void VerifyFingerprint(string strFingerprintBase64)
        {
            LogHelper.WriteDebugLog(typeof(FingerReader), "IdentifyFingerprint(strFingerprintBase64.Length = " + (strFingerprintBase64 == null ? 0 : strFingerprintBase64.Length) + ")");
            // Null or empty input returns before any state changes, so the previous mode stays in
            // effect.
            if (strFingerprintBase64 == null || strFingerprintBase64.Length == 0)
            {
                return;
            }
            // Sets the 1:1 mode, so the callback receives (false, false) and
            // IdentifyFingerprintsInDB compares against RegTmp.
            this.m_bIdentify = false;
            this.m_bIsRegister = false;
            this.m_listStrFingerprintBase64.Clear();

            zkfp2.DBClear(mDBHandle);

            // The decoded template replaces RegTmp as the 1:1 reference.
            this.RegTmp = zkfp2.Base64ToBlob(strFingerprintBase64);

            // Adding this single entry makes the non-empty check in IdentifyFingerprintsInDB pass
            // in verify mode.
            this.m_listStrFingerprintBase64.Add(strFingerprintBase64);

            LogHelper.WriteInfoLog(typeof(FingerReader), "Please press your finger!");
        }
    }
}
