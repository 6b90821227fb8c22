// Stand-in for the camera SDK (Hikrobot MvCameraControl.Net, not served), the members HikGigeCamera
// calls: one GigE camera, whose serial number is the appSetting "MvCameraControl.SerialNumber" of the
// program's config file, yielding generated 8-bit grey frames (a gradient moving with each frame),
// one per software trigger with the trigger on, else ten a second; ImageSaver writes them as real
// JPEG files with System.Drawing.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace MvCameraControl
{
    public static class SDKSystem
    {
        /// <summary>
        /// Returns success without doing anything in this stub; the SDK's Initialize sets up its
        /// runtime before any device call.
        /// </summary>
        public static int Initialize()
        {
            return MvError.MV_OK;
        }

        public static int Finalize()
        {
            return MvError.MV_OK;
        }
    }

    [Flags]
    public enum DeviceTLayerType
    {
        MvGigEDevice = 0x1,
        MvUsbDevice = 0x4,
        MvGenTLGigEDevice = 0x40,
        MvGenTLCameraLinkDevice = 0x80,
        MvGenTLCXPDevice = 0x100,
        MvGenTLXoFDevice = 0x200,
    }

    public interface IDeviceInfo
    {
        string SerialNumber { get; }
    }

    public static class DeviceEnumerator
    {
        /// <summary>
        /// The camera of the config file, when GigE devices are asked for and it names one.
        /// </summary>
        public static int EnumDevices(DeviceTLayerType types, out List<IDeviceInfo> devices)
        {
            // No hardware is searched in this stub. The SDK enumerates the cameras actually
            // reachable over the requested transport layers; here the list holds at most the one
            // camera named in the config file, and nothing when that setting is missing or empty.
            string serialNumber = ConfigurationManager.AppSettings["MvCameraControl.SerialNumber"];
            devices = new List<IDeviceInfo>();
            if (types.HasFlag(DeviceTLayerType.MvGigEDevice) && !string.IsNullOrEmpty(serialNumber))
                devices.Add(new DeviceInfo { SerialNumber = serialNumber });
            return MvError.MV_OK;
        }

        private class DeviceInfo : IDeviceInfo
        {
            public string SerialNumber { get; set; }
        }
    }

    public static class DeviceFactory
    {
        public static IDevice CreateDevice(IDeviceInfo info)
        {
            // The info argument is ignored here, so every call yields a fresh camera whatever
            // serial number is passed. The SDK creates the device for the camera that info
            // describes.
            return new GigECamera();
        }
    }

    public interface IDevice : IDisposable
    {
        Parameters Parameters { get; }
        StreamGrabber StreamGrabber { get; }
        ImageSaver ImageSaver { get; }
        int Open();
        int Close();
    }

    public interface IGigEDevice : IDevice
    {
        int GetOptimalPacketSize(out int packetSize);
    }

    internal class GigECamera : IGigEDevice
    {
        public GigECamera()
        {
            Parameters = new Parameters(this);
            StreamGrabber = new StreamGrabber(this);
        }

        public Parameters Parameters { get; }
        public StreamGrabber StreamGrabber { get; }
        public ImageSaver ImageSaver { get; } = new ImageSaver();
        public bool IsOpen { get; private set; }

        public int Open()
        {
            if (IsOpen)
                return MvError.MV_E_CALLORDER;
            IsOpen = true;
            return MvError.MV_OK;
        }

        public int Close()
        {
            StreamGrabber.StopGrabbing();
            IsOpen = false;
            return MvError.MV_OK;
        }

        public void Dispose()
        {
            Close();
        }

        public int GetOptimalPacketSize(out int packetSize)
        {
            // This stub always reports a fixed 1500 bytes. The SDK measures the packet size that
            // the network path to the camera allows.
            packetSize = 1500;
            return IsOpen ? MvError.MV_OK : MvError.MV_E_CALLORDER;
        }
    }

    /// <summary>
    /// The camera's parameters by name; "TriggerSoftware" takes a frame while grabbing.
    /// </summary>
    public class Parameters
    {
        private readonly GigECamera _camera;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal Parameters(GigECamera camera)
        {
            _camera = camera;
        }

        internal string GetEnumValue(string name)
        {
            lock (_values)
                return _values.TryGetValue(name, out object value) ? (string)value : null;
        }

        /// <summary>
        /// Any name and value are stored without reaching a device or checking the name, so this
        /// stub never fails here. The SDK reports an error for a parameter the camera does not
        /// have.
        /// </summary>
        public int SetIntValue(string name, long value)
        {
            lock (_values)
                _values[name] = value;
            return MvError.MV_OK;
        }

        public int SetEnumValueByString(string name, string value)
        {
            lock (_values)
                _values[name] = value;
            return MvError.MV_OK;
        }

        public int SetCommandValue(string name)
        {
            if (name != "TriggerSoftware")
                return MvError.MV_E_SUPPORT;
            return _camera.StreamGrabber.Trigger();
        }
    }

    /// <summary>
    /// Frames while grabbing: with TriggerMode "On" one per software trigger, else one each 100 ms.
    /// </summary>
    public class StreamGrabber
    {
        private const int Width = 640, Height = 480, FramePeriod = 100;
        private readonly GigECamera _camera;
        private readonly SemaphoreSlim _triggers = new SemaphoreSlim(0);
        private volatile bool _grabbing;
        private int _frameNumber;
        private DateTime _nextFrame;

        internal StreamGrabber(GigECamera camera)
        {
            _camera = camera;
        }

        public int StartGrabbing()
        {
            if (!_camera.IsOpen)
                return MvError.MV_E_CALLORDER;
            _nextFrame = DateTime.Now;
            _grabbing = true;
            return MvError.MV_OK;
        }

        public int StopGrabbing()
        {
            _grabbing = false;
            return MvError.MV_OK;
        }

        internal int Trigger()
        {
            if (!_grabbing)
                return MvError.MV_E_CALLORDER;
            _triggers.Release();
            return MvError.MV_OK;
        }

        public int GetImageBuffer(uint timeout, out IFrameOut frame)
        {
            frame = null;
            if (!_grabbing)
                return MvError.MV_E_CALLORDER;
            if (_camera.Parameters.GetEnumValue("TriggerMode") == "On")
            {
                if (!_triggers.Wait((int)timeout))
                    return MvError.MV_E_NODATA;
            }
            else
            {
                var wait = _nextFrame - DateTime.Now;
                if (wait.TotalMilliseconds > timeout)
                    return MvError.MV_E_NODATA;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
                _nextFrame = DateTime.Now.AddMilliseconds(FramePeriod);
            }
            int number = Interlocked.Increment(ref _frameNumber);
            var pixels = new byte[Width * Height];
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    pixels[y * Width + x] = (byte)(x + y + 8 * number);
            frame = new FrameOut { Image = new GreyImage(pixels, Width, Height) };
            return MvError.MV_OK;
        }

        public int FreeImageBuffer(IFrameOut frame)
        {
            // Does nothing in this stub; in the SDK this hands the frame's buffer back to the
            // driver for reuse.
            return MvError.MV_OK;
        }
    }

    public interface IFrameOut
    {
        IImage Image { get; }
    }

    public interface IImage
    {
        byte[] PixelData { get; }
        ulong ImageSize { get; }
        uint Width { get; }
        uint Height { get; }
        Bitmap ToBitmap();
    }

    internal class FrameOut : IFrameOut
    {
        public IImage Image { get; set; }
    }

    /// <summary>
    /// An 8-bit grey image.
    /// </summary>
    internal class GreyImage : IImage
    {
        public GreyImage(byte[] pixels, uint width, uint height)
        {
            PixelData = pixels;
            Width = width;
            Height = height;
        }

        public byte[] PixelData { get; }
        public ulong ImageSize => (ulong)PixelData.Length;
        public uint Width { get; }
        public uint Height { get; }

        public Bitmap ToBitmap()
        {
            var bitmap = new Bitmap((int)Width, (int)Height, PixelFormat.Format24bppRgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            var row = new byte[data.Stride];
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                    row[3 * x] = row[3 * x + 1] = row[3 * x + 2] = PixelData[y * Width + x];
                Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }

    public enum ImageFormatType
    {
        Jpeg,
    }

    public enum CFAMethod
    {
        Equilibrated,
    }

    public class ImageFormatInfo
    {
        public ImageFormatType FormatType { get; set; }
        public uint JpegQuality { get; set; }
    }

    public class ImageSaver
    {
        /// <summary>
        /// Writes the image as a JPEG of the given quality (a grey image has no colour filter to
        /// interpolate).
        /// </summary>
        public int SaveImageToFile(string path, IImage image, ImageFormatInfo format, CFAMethod method)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
            var parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)format.JpegQuality);
            using (var bitmap = image.ToBitmap())
            using (var file = File.Create(path))
                bitmap.Save(file, codec, parameters);
            return MvError.MV_OK;
        }
    }

    /// <summary>
    /// The SDK's error codes.
    /// </summary>
    public static class MvError
    {
        public const int MV_OK = 0;
        public const int MV_E_HANDLE = unchecked((int)0x80000000);
        public const int MV_E_SUPPORT = unchecked((int)0x80000001);
        public const int MV_E_BUFOVER = unchecked((int)0x80000002);
        public const int MV_E_CALLORDER = unchecked((int)0x80000003);
        public const int MV_E_PARAMETER = unchecked((int)0x80000004);
        public const int MV_E_RESOURCE = unchecked((int)0x80000006);
        public const int MV_E_NODATA = unchecked((int)0x80000007);
        public const int MV_E_PRECONDITION = unchecked((int)0x80000008);
        public const int MV_E_VERSION = unchecked((int)0x80000009);
        public const int MV_E_NOENOUGH_BUF = unchecked((int)0x8000000A);
        public const int MV_E_UNKNOW = unchecked((int)0x800000FF);
        public const int MV_E_GC_GENERIC = unchecked((int)0x80000100);
        public const int MV_E_GC_ACCESS = unchecked((int)0x80000106);
        public const int MV_E_ACCESS_DENIED = unchecked((int)0x80000203);
        public const int MV_E_BUSY = unchecked((int)0x80000204);
        public const int MV_E_NETER = unchecked((int)0x80000205);
    }
}

namespace VM.PlatformSDKCS
{
    /// <summary>
    /// Stand-in for VisionMaster's image data (VM.PlatformSDKCS, not served): pixels with their size
    /// and format.
    /// </summary>
    public class ImageBaseData
    {
        public ImageBaseData(byte[] imageData, uint dataLen, int width, int height, int pixelFormat)
        {
            ImageData = imageData;
            DataLen = dataLen;
            Width = width;
            Height = height;
            PixelFormat = pixelFormat;
        }

        public byte[] ImageData { get; }
        public uint DataLen { get; }
        public int Width { get; }
        public int Height { get; }
        public int PixelFormat { get; }
    }
}
