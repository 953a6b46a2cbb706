using System;
using System.Drawing;
using System.IO;

namespace EvneTra
{
    /// <summary>
    /// A chat face: its picture, its name (the file name without extension), its file and MD5, and
    /// whether it is a custom face and has been deleted. Kept in the face cache with a
    /// BinaryFormatter (Tools.BinarySerializer).
    /// </summary>
    [Serializable]
    public class ImageEntity
    {
        public ImageEntity(string fileName)
        {
            FullName = fileName;
            ImageName = Path.GetFileNameWithoutExtension(fileName);
            try
            {
                using (Image image = Image.FromFile(fileName))
                {
                    Image = new Bitmap(image);
                }
                MD5 = SecurityHelper.GetMD5(fileName);
            }
            catch (Exception)
            {
                Image = null;
                MD5 = "";
            }
        }

        public ImageEntity(Image image, string imageName)
        {
            Image = image;
            ImageName = imageName;
            FullName = "";
            MD5 = "";
        }

        public string FullName { get; set; }

        public Image Image { get; set; }

        public string ImageName { get; set; }

        public bool IsCustom { get; set; }

        public bool IsDelete { get; set; }

        public string MD5 { get; set; }
    }

    public delegate void SelectFaceHnadler(object sender, SelectFaceArgs e);

    /// <summary>
    /// The face chosen in the face picker.
    /// </summary>
    public class SelectFaceArgs : EventArgs
    {
        public SelectFaceArgs(ImageEntity img)
        {
            Img = img;
        }

        public ImageEntity Img { get; private set; }
    }
}
