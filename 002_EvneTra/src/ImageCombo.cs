/*
 * A combo box that draws its own items, so each can show an image from an ImageList plus its own
 * colour and bold mark. OnDrawItem handles three cases: ImageComboItem entries, plain objects, and
 * the area drawn with no item index.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace EvneTra
{
    public class ImageCombo : ComboBox
    {
        ImageList imgs = new ImageList();//创建一个 ImageList

        public ImageCombo()
        {
            // Fixed owner drawing routes the painting of every item through OnDrawItem.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public ImageList ImageList
        {
            get { return imgs; }
            set { imgs = value; }
        }

        protected override void OnDrawItem( DrawItemEventArgs e )//绘制方法
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // An index below zero paints the control's own Text instead of an item.
            if ( e.Index < 0 )
            {
                e.Graphics.DrawString( this.Text,
                    e.Font, new SolidBrush( e.ForeColor ),
                    e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top );
            }
            else if ( Items[ e.Index ].GetType() == typeof( ImageComboItem ) )
            {
                // The exact-type check sends a subclass of ImageComboItem to the ToString branch
                // instead.
                ImageComboItem item = ( ImageComboItem )Items[ e.Index ];

                // A Transparent ForeColor falls back to the default colour; Mark draws the text in
                // bold.
                Color cl = item.ForeColor != Color.FromKnownColor( KnownColor.Transparent ) ? item.ForeColor : e.ForeColor;
                Font fn = item.Mark ? new Font( e.Font, FontStyle.Bold ) : e.Font;

                // Text always starts one image width to the right, so rows with ImageIndex -1 line
                // up with rows that have an image.
                if ( item.ImageIndex != -1 )
                {
                    imgs.Draw( e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex );
                    e.Graphics.DrawString( item.Text,
                        fn, new SolidBrush( cl ),
                        e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top );
                }
                else
                {
                    e.Graphics.DrawString( item.Text,
                        fn, new SolidBrush( cl ),
                        e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top );
                }
            }
            else
            {
                e.Graphics.DrawString( Items[ e.Index ].ToString(),//这里作了默认处理
                    e.Font, new SolidBrush( e.ForeColor ),
                    e.Bounds.Left + imgs.ImageSize.Width, e.Bounds.Top );
            }
            base.OnDrawItem( e );
        }
    }
}
