using System.Drawing;

namespace Chess.Controls
{
    /// <summary>
    /// A skin: the images of the panels and the buttons.
    /// </summary>
    interface ITheme
    {
        Image PanelBackground { get; }
        Image HintButtonImage { get; }
        Image HintButtonFocusedImage { get; }
        Image HintButtonPushedImage { get; }
        Image NewButtonImage { get; }
        Image NewButtonFocusedImage { get; }
        Image UndoButtonImage { get; }
        Image UndoButtonFocusedImage { get; }
        Image UndoButtonPushedImage { get; }
        Image SaveButtonImage { get; }
        Image SaveButtonFocusedImage { get; }
    }

    /// <summary>
    /// The skin the program starts with. Its art is missing, so every image is a blank placeholder:
    /// a small plain bitmap, one colour for panels and one each for a button's normal, focused and
    /// pushed look.
    /// </summary>
    class PlainTheme : ITheme
    {
        private readonly Image panel = Blank(Color.DarkOliveGreen);
        private readonly Image normal = Blank(Color.Silver);
        private readonly Image focused = Blank(Color.LightSteelBlue);
        private readonly Image pushed = Blank(Color.DimGray);

        public Image PanelBackground => panel;
        public Image HintButtonImage => normal;
        public Image HintButtonFocusedImage => focused;
        public Image HintButtonPushedImage => pushed;
        public Image NewButtonImage => normal;
        public Image NewButtonFocusedImage => focused;
        public Image UndoButtonImage => normal;
        public Image UndoButtonFocusedImage => focused;
        public Image UndoButtonPushedImage => pushed;
        public Image SaveButtonImage => normal;
        public Image SaveButtonFocusedImage => focused;

        private static Image Blank(Color color)
        {
            Bitmap image = new Bitmap(4, 4);
            using (Graphics graphics = Graphics.FromImage(image))
                graphics.Clear(color);
            return image;
        }
    }
}
