/*
 * Static helpers. One creates the database schema by running an SQL script embedded in the
 * assembly, and the other two load an image file and fit it into a 256 by 256 thumbnail.
 * TryLoadImageFromFile copies the decoded image into a Bitmap, passes it to CreateThumbnail, and
 * reports unreadable formats as false instead of throwing.
 */
using System;
using System.IO;
using System.Data.SQLite;

using System.Windows.Forms;
using System.Drawing;  
using System.Drawing.Imaging;


namespace Family.DB
{
    /// <summary>
    /// 数据库关联类
    /// </summary>
    public class DBCommon
    {
        /// <summary>
        /// 按内嵌的建库脚本创建数据库（数据库文件不存在时调用）
        /// </summary>
        /// <param name="ConnectionString">数据库连接字符串</param>
        public static void CreateDB(string ConnectionString)
        {
            string sql;
            // GetManifestResourceStream returns null when no resource named "DB.RFSql.sql" is
            // embedded, and StreamReader then throws ArgumentNullException before any database
            // work starts.
            using (StreamReader reader = new StreamReader(typeof(DBCommon).Assembly.GetManifestResourceStream("DB.RFSql.sql")))
                sql = reader.ReadToEnd();
            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                conn.Open();
                // The whole script is sent as one command text, so all of its statements run
                // through this single ExecuteNonQuery call.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 从一个图片文件中加载Image并形成缩略图
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public static bool TryLoadImageFromFile(string filename,out Image image)
        {
            bool retVal=false;
            image=null;
            
            try
            {
                using (Image inImg = Image.FromFile(filename))
                {
                    // The pixels are copied into a new Bitmap so that inImg, which keeps the file
                    // open, can be disposed when the using block ends.
                    Bitmap bmp = new Bitmap(inImg);
                    //创建缩略图
                    image = CreateThumbnail(bmp, 256, 256, Brushes.Transparent);
                    // CreateThumbnail returns bmp itself when the source is already 256 by 256. In
                    // that case bmp is the result and must not be disposed.
                    if (image != bmp) bmp.Dispose();
                }

                retVal = true;
            }
            catch (OutOfMemoryException)
            {
                retVal = false;
            }
            catch (ArgumentException)
            {
                retVal = false; //also catch ArgumentException because we may have got it on unsupported file formats
            }
            return retVal;
        }

        /// <summary>
        /// Generates a thumbnail of the desired size, centred on the given background
        /// </summary>
        /// <param name="originalBmp"></param>
        /// <param name="desiredWidth"></param>
        /// <param name="desiredHeight"></param>
        /// <param name="backgroundColor"></param>
        /// <returns></returns>
        public static Bitmap CreateThumbnail(Bitmap originalBmp, int desiredWidth, int desiredHeight, Brush backgroundColor)
        {
            if ((originalBmp.Width == desiredWidth) && (originalBmp.Height == desiredHeight))
            {
                return originalBmp; // Image has exactly the right dimensions already.
            }
            else
            {
                // pick dimension to shrink to
                int shrunkOnWidth;
                int shrunkOnHeight;
                // Images are only ever shrunk. If neither side exceeds the target, they keep their
                // size and are just centred.
                if ((originalBmp.Width > desiredWidth) || (originalBmp.Height > desiredHeight))
                {
                    // This cross-multiplication compares aspect ratios without division. For
                    // example, 800x400 into 256x256 gives 102400 < 204800, so width is the binding
                    // side and height becomes round(400*256/800) = 128.
                    if ((desiredWidth * originalBmp.Height) < (desiredHeight * originalBmp.Width))
                    {
                        shrunkOnWidth = desiredWidth;
                        shrunkOnHeight = (int)Math.Round((((decimal)originalBmp.Height) * desiredWidth / originalBmp.Width));
                    }
                    else
                    {
                        shrunkOnHeight = desiredHeight;
                        shrunkOnWidth = (int)Math.Round((((decimal)originalBmp.Width) * desiredHeight / originalBmp.Height));
                    }
                }
                else
                {
                    shrunkOnWidth = originalBmp.Width;
                    shrunkOnHeight = originalBmp.Height;
                }
                // work out x and y plus offsets
                int leftOffset = (int)Math.Round((((double)(desiredWidth - shrunkOnWidth)) / 2));
                int topOffset = (int)Math.Round((((double)(desiredHeight - shrunkOnHeight)) / 2));

                // A new Bitmap defaults to 32bpp ARGB, so a transparent background brush leaves
                // the padding transparent.
                Bitmap retVal = new Bitmap(desiredWidth, desiredHeight);

                using (System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(retVal))
                {
                    graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                  

                    graph.FillRectangle(backgroundColor, 0, 0, desiredWidth, desiredHeight);
                    graph.DrawImage(originalBmp, leftOffset, topOffset, shrunkOnWidth, shrunkOnHeight);

                }

                return retVal;
            }
        }
    }
}
