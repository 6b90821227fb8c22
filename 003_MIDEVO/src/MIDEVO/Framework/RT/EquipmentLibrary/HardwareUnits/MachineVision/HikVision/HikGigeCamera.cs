/*
 * Drives one camera through the MvCameraControl SDK and publishes its state and latest frame, as
 * BMP bytes, to the data center. The camera is found by matching its serial number to the
 * configured Address. The remote Grab, Grabbing and Stop operations registered in Initialize are
 * the entry points, and Grab and Grabbing each call CamInitialize first. CamInitialize enumerates
 * devices, opens the match and tunes the GigE packet size. Grab takes one software-triggered
 * frame, saves it as JPEG and then calls Stop, which closes and disposes the device, so each later
 * call opens it again. Grabbing starts a background loop that calls GetImage until IsGrabbing is
 * cleared, and a Grab during that run only flags the next frame for saving.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Communications;
using MvCameraControl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using VM.PlatformSDKCS;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MachineVision.HikVision
{
    public class HikGigeCamera : BaseDevice, IConnection, Torrozo.Core.RT.Device.IDevice
    {
        /// <summary>
        /// 相机后台的CCD工程名称
        /// </summary>
        private string _grabName;
        /// <summary>
        /// 连接状态
        /// </summary>
        public bool IsConnected { get; private set; } = false;
        /// <summary>
        /// 正在拍照
        /// </summary>
        public bool IsGrabbing { get; private set; } = false;
        /// <summary>
        /// 相机IP地址
        /// </summary>
        public string Address { get; private set; }
        /// <summary>
        /// 图片本地路径
        /// </summary>
        public string ImageFilePath { get; private set; }
        /// <summary>
        /// 原始消息通知
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// 图片base64数据
        /// </summary>
        public ImageBaseData ImageData { get; private set; }
        /// <summary>
        /// 发给UI的相机数据
        /// </summary>
        public byte[] CamBitmap { get; private set; }


        /// <summary>
        /// Open SDK handle for the matched camera; null until CamInitialize creates it and null
        /// again after Stop disposes it. GetImage and the receive loop read this field directly.
        /// </summary>
        private MvCameraControl.IDevice device;
        private IDeviceInfo deviceInfo = null;
        /// <summary>
        /// Transport kinds passed as combined flags to device enumeration: GigE, USB and the GenTL
        /// GigE, CXP, XoF and Camera Link kinds.
        /// </summary>
        private readonly DeviceTLayerType enumTLayerType = DeviceTLayerType.MvGigEDevice | DeviceTLayerType.MvUsbDevice
                                              | DeviceTLayerType.MvGenTLGigEDevice | DeviceTLayerType.MvGenTLCXPDevice | DeviceTLayerType.MvGenTLXoFDevice
                                              | DeviceTLayerType.MvGenTLCameraLinkDevice;
        /// <summary>
        /// Refilled by RefreshDeviceList on each CamInitialize that is not already connected.
        /// </summary>
        private List<IDeviceInfo> deviceInfoList = new List<IDeviceInfo>();
        /// <summary>
        /// Set by Grab while continuous grabbing runs, read by the receive loop and cleared by
        /// GetImage after it saves, so one Grab saves one frame.
        /// </summary>
        private bool _isSaveLocal = false;
        /// <summary>
        /// The instance made in the constructor is never started; only Grabbing replaces it with a
        /// started thread, which is why Stop checks IsAlive before Join.
        /// </summary>
        private Thread receiveThread = null;




        public HikGigeCamera(string module, string scRoot, string name) : base(module, name, name, name)
        {
            IsConnected = false;
            receiveThread = new Thread(ReceiveThreadProcess);
        }

        #region Base连接状态
        /// <summary>
        /// Satisfies IConnection by returning true without touching the camera; the camera is
        /// opened in CamInitialize and closed in Stop.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        public bool Disconnect()
        {
            return true;
        }

        /// <summary>
        /// Returns at once while IsConnected is true. Otherwise it initializes the SDK, enumerates
        /// devices and picks the one whose SerialNumber equals the Address setting, so that setting
        /// holds a serial number. Each early return leaves IsConnected false and records the reason
        /// in Message or a warning log, which makes Grab and Grabbing return too.
        /// </summary>
        public void CamInitialize()
        {
            if (IsConnected)
                return;

            SDKSystem.Initialize();
            RefreshDeviceList();
            if (deviceInfoList.Count == 0)
            {
                this.Message = "No Camera be found";
                return;
            }
            this.Address = SC.GetStringValue(Name + ".Address");

            IDeviceInfo deviceInfoTarget = deviceInfoList.Find(i => i.SerialNumber == Address);

            if(deviceInfoTarget == null)
            {
                this.Message = "Can no find Camera" + Address;
                return;
            }

            try
            {
                // Creation failures arrive as exceptions rather than codes, hence the try block;
                // only Message is set and the exception detail is dropped.
                device = DeviceFactory.CreateDevice(deviceInfoTarget);
            }
            catch (Exception ex)
            {
                this.Message = "Create " + Address + " failed";
                return;
            }

            // 打开设备
            int nRet = device.Open();
            if (MvError.MV_OK != nRet)
            {
                ShowErrorMsg("Open Device fail!", nRet);
                return;
            }

            // 探测网络最佳包大小(只对GigE相机有效)
            if (device is IGigEDevice)
            {
                // Only GigE devices get the packet-size tuning; failing to read or set it is
                // logged as a warning and does not stop the connection.
                IGigEDevice gigeDevice = device as IGigEDevice;
                int optionPacketSize;
                nRet = gigeDevice.GetOptimalPacketSize(out optionPacketSize);
                if (MvError.MV_OK != nRet)
                {
                    ShowErrorMsg("Warning: Get Packet Size failed!", nRet);
                }
                else
                {
                    nRet = device.Parameters.SetIntValue("GevSCPSPacketSize", optionPacketSize);
                    if (MvError.MV_OK != nRet)
                    {
                        ShowErrorMsg("Warning: Set Packet Size failed!", nRet);
                    }
                }
            }

            // Default save root when the setting is missing; GetImage appends the date text
            // directly to this value.
            this.ImageFilePath = SC.SafeGetStringValue(Name + ".ImageFilePath", "D:\\VMImage");
            // Set only after a successful open, so any earlier failure lets the next call retry
            // from enumeration.
            IsConnected = true;
        }
        #endregion

        /// <summary>
        /// Registers the data-center values and remote operations under Module.Name; the Grab
        /// operation expects the grab name string as its first parameter. No camera is opened here;
        /// that waits for the first Grab or Grabbing.
        /// </summary>
        public bool Initialize()
        {
            DATA.Subscribe($"{Module}.{Name}.IsConnected", () => this.IsConnected);
            DATA.Subscribe($"{Module}.{Name}.Address", () => this.Address);
            DATA.Subscribe($"{Module}.{Name}.Message", () => this.Message);
            DATA.Subscribe($"{Module}.{Name}.CamBitmap", () => this.CamBitmap);
            OP.Subscribe($"{Module}.{Name}.Grab", (string cmd, object[] param) => { this.Grab((string)param[0]); return true; });
            OP.Subscribe($"{Module}.{Name}.Grabbing", (string cmd, object[] param) => { this.Grabbing(); return true; });
            OP.Subscribe($"{Module}.{Name}.Stop", (string cmd, object[] param) => { this.Stop(); return true; });
            return true;
        }

        public void Reset()
        {

        }

        /// <summary>
        /// Stop releases the device before the SDK itself is finalized.
        /// </summary>
        public void Terminate()
        {
            Stop();
            SDKSystem.Finalize();
        }


        #region 本机方法

        /// <summary>
        /// An enumeration error is only logged; CamInitialize then decides from
        /// deviceInfoList.Count whether to go on.
        /// </summary>
        private void RefreshDeviceList()
        {
            int nRet = DeviceEnumerator.EnumDevices(enumTLayerType, out deviceInfoList);
            if (MvError.MV_OK != nRet)
            {
                ShowErrorMsg("Enumerate devices fail!", nRet);
                return;
            }
        }

        /// <summary>
        /// Builds a warning text from the message, the code in uppercase hex (for example
        /// -2147483648 formats as 80000000) and, for the listed SDK codes, a short description.
        /// MV_OK gives the bare message, as used for the thread-start failure.
        /// </summary>
        private void ShowErrorMsg(string message, int errorCode)
        {
            string errorMsg;
            if (errorCode == MvError.MV_OK)
            {
                errorMsg = message;
            }
            else
            {
                errorMsg = message + ": Error =" + String.Format("{0:X}", errorCode);
            }

            switch (errorCode)
            {
                case MvError.MV_E_HANDLE: errorMsg += " Error or invalid handle "; break;
                case MvError.MV_E_SUPPORT: errorMsg += " Not supported function "; break;
                case MvError.MV_E_BUFOVER: errorMsg += " Cache is full "; break;
                case MvError.MV_E_CALLORDER: errorMsg += " Function calling order error "; break;
                case MvError.MV_E_PARAMETER: errorMsg += " Incorrect parameter "; break;
                case MvError.MV_E_RESOURCE: errorMsg += " Applying resource failed "; break;
                case MvError.MV_E_NODATA: errorMsg += " No data "; break;
                case MvError.MV_E_PRECONDITION: errorMsg += " Precondition error, or running environment changed "; break;
                case MvError.MV_E_VERSION: errorMsg += " Version mismatches "; break;
                case MvError.MV_E_NOENOUGH_BUF: errorMsg += " Insufficient memory "; break;
                case MvError.MV_E_UNKNOW: errorMsg += " Unknown error "; break;
                case MvError.MV_E_GC_GENERIC: errorMsg += " General error "; break;
                case MvError.MV_E_GC_ACCESS: errorMsg += " Node accessing condition error "; break;
                case MvError.MV_E_ACCESS_DENIED: errorMsg += " No permission "; break;
                case MvError.MV_E_BUSY: errorMsg += " Device is busy, or network disconnected "; break;
                case MvError.MV_E_NETER: errorMsg += " Network error "; break;
            }

            EV.PostWarningLog(Module, errorMsg);
        }

        //接收远端命令 拍一张灰度图
        public void Grab(string name)
        {
            // Grab while continuous grabbing is running only records the name and flags the next
            // frame for saving. Otherwise it switches to software triggering, starts the stream,
            // fires one trigger, reads that frame with saving forced, and then calls Stop.
            CamInitialize();
            if (!IsConnected)
                return;

            // Stored before the IsGrabbing check, so the saved file name uses it on both the
            // one-shot path and the flagged continuous path.
            _grabName = name;
            if (IsGrabbing)
            {
                _isSaveLocal = true;
                return;
            }

            // Set the image normal or continuous mode - 设置图像正常或连续模式
            device.Parameters.SetEnumValueByString("AcquisitionMode", "Continuous");
            // TriggerMode On with a Software source makes the stream deliver a frame only when
            // TriggerSoftware is sent below.
            device.Parameters.SetEnumValueByString("TriggerMode", "On");
            device.Parameters.SetEnumValueByString("TriggerSource", "Software");

            int nRet = device.StreamGrabber.StartGrabbing();
            if (MvError.MV_OK != nRet)
            {
                ShowErrorMsg("Start grabbing Fail!", nRet);
                return;
            }

            // ch: 触发命令 | en: Trigger command
            nRet = device.Parameters.SetCommandValue("TriggerSoftware");
            if (MvError.MV_OK != nRet)
            {
                ShowErrorMsg("Trigger Software Fail!", nRet);
                return;
            }

            // Saving is forced here regardless of _isSaveLocal; if no frame arrives within
            // GetImage's timeout, nothing is saved or updated.
            GetImage(device, true);
            this.Message = "Shot one picture";

            // Closing after the shot leaves IsConnected false, so the next Grab enumerates and
            // opens the camera afresh.
            Stop();
        }

        /// <summary>
        /// Works as a toggle: it starts free-running acquisition when idle and calls Stop when
        /// already grabbing.
        /// </summary>
        public void Grabbing()
        {
            CamInitialize();
            if (!IsConnected)
                return;

            // ch:是否为取流状态 | en:Whether is grabbing or not
            if (IsGrabbing == false)
            {
                // Set the image normal or continuous mode - 设置图像正常或连续模式
                device.Parameters.SetEnumValueByString("AcquisitionMode", "Continuous");
                // Trigger off so the camera streams frames continuously for the receive loop.
                device.Parameters.SetEnumValueByString("TriggerMode", "Off");

                // ch:开启抓图线程 | en: Start thread fetching image
                try
                {
                    // IsGrabbing must be true before the thread starts, or ReceiveThreadProcess
                    // would see false and exit at once.
                    IsGrabbing = true;
                    receiveThread = new Thread(ReceiveThreadProcess);
                    receiveThread.Start();
                }
                catch (Exception e)
                {
                    ShowErrorMsg("Start grabbing thread Fail!", 0);
                    return;
                }

                int result = device.StreamGrabber.StartGrabbing();
                if (result != MvError.MV_OK)
                {
                    // Clearing the flag ends the loop so Join returns; the device stays open for a
                    // later Stop.
                    IsGrabbing = false;
                    receiveThread.Join();
                    ShowErrorMsg("Start Grabbing Fail!", result);
                    return;
                }
                this.Message = "Grabbing pictures";
            }
            else
            {
                Stop();
            }
        }

        /// <summary>
        /// Runs until Stop or a failed stream start clears IsGrabbing. Each pass can block inside
        /// GetImage for up to its timeout, so Stop's Join may wait that long.
        /// </summary>
        public void ReceiveThreadProcess()
        {
            while (IsGrabbing)
            {
                GetImage(device, _isSaveLocal);
            }
        }

        /// <summary>
        /// Reads one frame with a 1000 timeout through the device field, not the cam argument. On
        /// success it may save a JPEG and a copied ImageData, then updates CamBitmap and returns
        /// the buffer to the SDK; on timeout or error nothing changes.
        /// </summary>
        private void GetImage(MvCameraControl.IDevice cam, bool isSaveLocal)
        {
            IFrameOut frameOutInfo = null;
            int result = 0;

            result = device.StreamGrabber.GetImageBuffer(1000, out frameOutInfo);
            if (result == MvError.MV_OK)
            {
                // The folder is ImageFilePath followed directly by the yyyy-MM-dd date with no
                // separator. Whether the date becomes a subfolder therefore depends on the
                // configured path ending in a backslash.
                if(isSaveLocal)
                {
                    // 获取当前日期
                    string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
                    // 构建文件夹路径
                    string folderPath = this.ImageFilePath + currentDate;
                    // 创建文件夹
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                        Console.WriteLine($"Folder '{folderPath}' created successfully.");
                    }

                    ImageFormatInfo saveImageInfo = new ImageFormatInfo()
                    {
                        FormatType = ImageFormatType.Jpeg,
                        JpegQuality = 80U
                    };
                    // The name is the timestamp, an underscore, the grab name and the format
                    // enum's name as the extension, giving <timestamp>_<grabName>.Jpeg. FFF drops
                    // trailing zeros, so the millisecond part can be shorter than three digits.
                    String saveImagePath = folderPath + String.Format("\\{0}_{1}.{2}", DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-FFF"), _grabName, saveImageInfo.FormatType);
                    device.ImageSaver.SaveImageToFile(saveImagePath, frameOutInfo.Image, saveImageInfo, CFAMethod.Equilibrated);
                    EV.PostInfoLog(this.Module, $"Hik CCD check,Save image in {saveImagePath}");

                    // The pixel data must be copied here because FreeImageBuffer below releases
                    // the frame.
                    ImageData = ConvertImage(frameOutInfo.Image);
                    // Cleared so a single Grab during continuous grabbing saves exactly one frame.
                    _isSaveLocal = false;
                }

                using (Bitmap frameBitmap = frameOutInfo.Image.ToBitmap())
                {
                    // Updated on every received frame, saved or not, so the UI always has the
                    // latest image; the Bitmap is disposed once its bytes are copied out.
                    CamBitmap = BitmapToBytes(frameBitmap);
                }
                device.StreamGrabber.FreeImageBuffer(frameOutInfo);
            }
        }

        /// <summary>
        /// Encodes as BMP, so the array carries file headers as well as pixels.
        /// </summary>
        public byte[] BitmapToBytes(Bitmap bitmap)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp); 
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Shared teardown for Grab, Grabbing and Terminate. It ends and joins the receive loop,
        /// then stops the stream, closes and disposes the device and marks it disconnected. Stop
        /// and close errors are logged but the dispose still runs; with no device it only sets
        /// Message.
        /// </summary>
        public void Stop()
        {
            IsGrabbing = false;
            if (receiveThread.IsAlive)
            {
                receiveThread.Join();
            }

            this.Message = "Standby";
            if (device == null)
                return;

            // ch:停止取流 | en:Stop grab image
            int nRet = device.StreamGrabber.StopGrabbing();
            if (nRet != MvError.MV_OK)
            {
                ShowErrorMsg("Stop Grabbing Fail!", nRet);
            }

            // ch:关闭设备 | Close device
            nRet = device.Close();
            if (nRet != MvError.MV_OK)
            {
                ShowErrorMsg("Close device failed", nRet);
            }

            // ch:销毁设备 | Destroy device
            device.Dispose();
            device = null;
            IsConnected = false;
        }

        /// <summary>
        /// Clones PixelData so the result outlives the SDK buffer; the last constant is passed
        /// through as written.
        /// </summary>
        private ImageBaseData ConvertImage(IImage img)
        {
            return new ImageBaseData((Byte[])img.PixelData.Clone(), (uint)img.ImageSize,
                        (int)img.Width, (int)img.Height, 0x1080001);
        }

        #endregion
    }
}
