using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Windows.Interop;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace TALBERO.WPF.Converters
{
    /// <summary>
    /// Класс, который позволяет получить курсор мыши из FrameworkElement.
    /// </summary>
    public class FrameworkElementToCursorConverter : System.Runtime.InteropServices.SafeHandle
    {
        [DllImport("user32")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Создает битмап с командами рисования для данного объекта.
        /// </summary>
        /// <param name="visual">Объект, для которого необходимо создать курсор.</param>
        /// <param name="width">Ширина курсора.</param>
        /// <param name="height">Высота курсора.</param>
        /// <returns>Курсор для данного объекта.</returns>
        public static Cursor FrameworkElementToCursor(FrameworkElement visual, double width, double height)
        {
            // Rounding goes through text; a size too large for int, or NaN, fails to parse and
            // leaves 0. For example 31.6 becomes 32.
            int roundedWidth = 0;
            int.TryParse(Math.Round(width).ToString(), out roundedWidth);
            int roundedHeigth = 0;
            int.TryParse(Math.Round(height).ToString(), out roundedHeigth);

            // Renders at 96 DPI, so one unit is one pixel. A size of 0 leads RenderTargetBitmap to
            // throw.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(roundedWidth, roundedHeigth,
            96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            MemoryStream stream = new MemoryStream();

            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);

            // The PNG round trip turns the WPF bitmap into a GDI+ Bitmap so GetHicon can make the
            // icon.
            Bitmap resultBitmap = new Bitmap(stream);
            Cursor retCursor = CreateCursor(resultBitmap);
            return retCursor;
        }

        /// <summary>
        /// Создает битмап с командами рисования для данного объекта.
        /// </summary>
        /// <param name="visual">Объект, для которого необходимо создать курсор.</param>
        /// <returns>Курсор для данного объекта.</returns>
        public static Cursor FrameworkElementToCursor(FrameworkElement visual)
        {
            // Uses the explicit Width and Height. When they are unset (NaN), the int casts do not
            // give a positive size, so null comes back through the first checks. The NaN
            // comparisons themselves are always false.
            int pixelWidth = (int)visual.Width;
            int pixelHeight = (int)visual.Height;

            if (pixelWidth <= 0 || pixelHeight <= 0 || visual.Width == double.NaN || visual.Height == double.NaN)
            {
                return null;
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap(pixelWidth, pixelHeight,
            96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            MemoryStream stream = new MemoryStream();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            encoder.Save(stream);

            Bitmap resultBitmap = new Bitmap(stream);
            Cursor retCursor = CreateCursor(resultBitmap);


            return retCursor;
        }

        /// <summary>
        /// Конвертирует Bitmap в курсор мыши.
        /// </summary>
        /// <param name="cursorBitmap">Bitmap, в котором рисуется курсор мыши.</param>
        /// <returns>Курсор, нарисованный в Bitmap.</returns>
        public static Cursor CreateCursor(Bitmap cursorBitmap)
        {
            // The handle wrapper is given to the cursor, which keeps it; the icon is released only
            // when that handle is released.
            FrameworkElementToCursorConverter backHandle = new FrameworkElementToCursorConverter(cursorBitmap);
            return CursorInteropHelper.Create(backHandle);
        }

        protected override bool ReleaseHandle()
        {
            bool ret = DestroyIcon(this.handle);
            // Marking the handle invalid after the release keeps it from being freed twice.
            this.handle = new IntPtr(-1);

            return ret;
        }

        protected FrameworkElementToCursorConverter(Bitmap cursorBitmap)
            : base(new IntPtr(-1), true)
        {
            this.handle = cursorBitmap.GetHicon();
        }

        public override bool IsInvalid
        {
            get { return this.handle == new IntPtr(-1); }
        }
    }
}
