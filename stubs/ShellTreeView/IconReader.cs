// Stand-in for the Windows shell's file icons (SHGetFileInfo through the ShellTreeView helper),
// part of stubs/, not the product. It draws a plain icon whose colour depends on the file's type.
using System;
using System.Drawing;
using System.IO;

namespace SEDMS.ClientMain.Controls.ShellTreeView
{
    public class Shell32
    {
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            public string szDisplayName;
            public string szTypeName;
        }
    }

    public class IconReader
    {
        public enum IconSize
        {
            Large = 0,
            Small = 1
        }

        /// <summary>An icon for the file's extension (32 or 16 pixels); the file need not exist.</summary>
        public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay, ref Shell32.SHFILEINFO shfi)
        {
            string ext = Path.GetExtension(name).ToLowerInvariant();
            int px = size == IconSize.Large ? 32 : 16;
            int hash = 0;
            foreach (char c in ext)
                hash = hash * 31 + c;
            Color color = Color.FromArgb(255, 64 + (hash & 0x7f), 64 + ((hash >> 7) & 0x7f), 64 + ((hash >> 14) & 0x7f));
            using (Bitmap bmp = new Bitmap(px, px))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    using (Brush b = new SolidBrush(color))
                        g.FillRectangle(b, px / 8, 0, px * 3 / 4, px - 1);
                    g.DrawRectangle(Pens.Black, px / 8, 0, px * 3 / 4, px - 1);
                }
                Icon icon = Icon.FromHandle(bmp.GetHicon());
                shfi.hIcon = icon.Handle;
                shfi.szDisplayName = Path.GetFileName(name);
                shfi.szTypeName = ext.TrimStart('.').ToUpperInvariant() + " File";
                return icon;
            }
        }
    }
}
