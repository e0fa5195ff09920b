using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace Utils
{
    /// <summary>
    /// 图片水印。系统设置：usedrawimg=1 启用；drawimgType=1 用图片 drawimgurl，否则用文字 drawimg
    /// （字体 drawfont、字号 drawsize）；drawalpha 为不透明度 0-100；drawposition 为位置
    /// （LeftTop、TopMiddle、RightTop、Center、LeftBottom、BottomMiddle、RigthBottom）
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// 给图片加水印并覆盖原文件
        /// </summary>
        /// <param name="imagePath">图片路径（站点虚拟路径或物理路径）</param>
        /// <param name="waterMarkContent">返回所加水印（文字或水印图片路径），未加时为空串</param>
        /// <param name="paragraphCharacter">返回水印位置，未加时为空串</param>
        /// <param name="system">系统设置</param>
        public static void DrawImgWord(string imagePath, ref string waterMarkContent, ref string paragraphCharacter, NameValueCollection system)
        {
            // Both outputs are cleared first, so every early return reports that no watermark was
            // added.
            waterMarkContent = string.Empty;
            paragraphCharacter = string.Empty;
            // Only the exact string "1" enables watermarking; a null collection or a missing key
            // also skips it.
            if (system == null || system["usedrawimg"] != "1")
            {
                return;
            }
            bool useImage = system["drawimgType"] == "1";
            string mark = useImage ? system["drawimgurl"] : system["drawimg"];
            // An empty mark path or mark text means there is nothing to draw, so the file is left
            // untouched.
            if (string.IsNullOrEmpty(mark))
            {
                return;
            }
            string file = MapPath(imagePath);
            string position = Helper.GetString(system["drawposition"], "RigthBottom");
            // Opacity is clamped to 0-100 and scaled to 0..1, with 100 passed as the default; e.g.
            // "150" gives 1.0 and "40" gives 0.4.
            float alpha = Math.Max(0, Math.Min(100, Helper.GetInt(system["drawalpha"], 100))) / 100f;

            // The bytes are read into memory so the Image does not hold the file open and
            // bitmap.Save can overwrite the same path. The stream is left open because the image
            // reads from it for its lifetime.
            byte[] source = File.ReadAllBytes(file);
            using (Image original = Image.FromStream(new MemoryStream(source)))
            using (Bitmap bitmap = new Bitmap(original.Width, original.Height))
            {
                // The format is captured here so the saved file keeps its original encoding.
                ImageFormat format = original.RawFormat;
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawImage(original, 0, 0, original.Width, original.Height);
                    if (useImage)
                    {
                        using (Image markImage = Image.FromFile(MapPath(mark)))
                        {
                            PointF at = Place(position, bitmap.Size, markImage.Size);
                            ColorMatrix matrix = new ColorMatrix();
                            // Matrix33 scales the alpha channel, so the mark image is drawn at
                            // that opacity.
                            matrix.Matrix33 = alpha;
                            using (ImageAttributes attributes = new ImageAttributes())
                            {
                                attributes.SetColorMatrix(matrix);
                                // The mark is drawn at its natural size, with the float position
                                // from Place truncated to whole pixels.
                                g.DrawImage(markImage, new Rectangle((int)at.X, (int)at.Y, markImage.Width, markImage.Height), 0, 0, markImage.Width, markImage.Height, GraphicsUnit.Pixel, attributes);
                            }
                        }
                    }
                    else
                    {
                        // The size is in pixels, so text scale does not depend on image DPI; the
                        // defaults are Arial and 16.
                        using (Font font = new Font(Helper.GetString(system["drawfont"], "Arial"), Helper.GetInt(system["drawsize"], 16), GraphicsUnit.Pixel))
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(alpha * 255), Color.White)))
                        {
                            // The measured size goes to Place so text keeps the same 10 px margin
                            // as an image mark.
                            SizeF size = g.MeasureString(mark, font);
                            g.DrawString(mark, font, brush, Place(position, bitmap.Size, size.ToSize()));
                        }
                    }
                }
                // MemoryBmp has no encoder, so such sources are saved as JPEG; every other format
                // is kept.
                bitmap.Save(file, format.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Jpeg : format);
            }
            // The outputs are set only after a successful save; an exception leaves them empty.
            waterMarkContent = mark;
            paragraphCharacter = position;
        }

        private static string MapPath(string path)
        {
            // Backslashes are normalised so Windows-style virtual paths still match the "/" check.
            path = path.Replace('\\', '/');
            // A path is mapped only when it starts with "/" or "~", a request is running, and the
            // literal path is not an existing file.
            if ((path.StartsWith("/") || path.StartsWith("~")) && HttpContext.Current != null && !File.Exists(path))
            {
                return HttpContext.Current.Server.MapPath(path);
            }
            return path;
        }

        private static PointF Place(string position, Size image, Size mark)
        {
            const int margin = 10;
            // Example: an 800x600 image with a 200x50 mark gives right 590, bottom 540, center
            // 300, middle 275. A mark larger than the image gives negative offsets.
            float left = margin, center = (image.Width - mark.Width) / 2f, right = image.Width - mark.Width - margin;
            float top = margin, middle = (image.Height - mark.Height) / 2f, bottom = image.Height - mark.Height - margin;
            // Matching is case-sensitive; any other value, including the "RigthBottom" default,
            // falls to bottom right.
            switch (position)
            {
                case "LeftTop": return new PointF(left, top);
                case "TopMiddle": return new PointF(center, top);
                case "RightTop": return new PointF(right, top);
                case "Center": return new PointF(center, middle);
                case "LeftBottom": return new PointF(left, bottom);
                case "BottomMiddle": return new PointF(center, bottom);
                default: return new PointF(right, bottom);
            }
        }
    }
}
