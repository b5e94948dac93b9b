/*
 * Loads bitmaps and icons that are embedded as manifest resources in the running assembly, naming
 * them by the fixed prefix "eDeklaracjeKlasyka.Resources.". Bitmaps go through LoadResourceBitmap,
 * which opens the resource stream and passes it to _useOwnDrawing to decode. Decoding errors are
 * rethrown carrying the Ex2Str text, and a null image raises an exception naming the resource.
 * Icons are loaded by Utils.LoadResourceIcon.
 */
namespace eDeklaracjeKlasyka
{
    using System;
    using System.Drawing;
    using System.IO;

    public sealed class Bitmaps
    {
        /// <summary>
        /// The private constructor stops instances from being created, so every member is reached
        /// statically.
        /// </summary>
        private Bitmaps() { }

        /// <summary>
        /// Each read of this property loads and decodes a new bitmap from the resource.
        /// </summary>
        public static System.Drawing.Bitmap Optima_Form32 { get { return LoadResourceBitmap("eDeklaracjeKlasyka.Resources.i00optima32.ico"); } }

        public static System.Drawing.Icon i000optima32 { get { return Utils.LoadResourceIcon("eDeklaracjeKlasyka.Resources.i00optima32.ico"); } }

        public static System.Drawing.Icon GetIconFromName(string _name)
        {
            // For example, _name "i00optima32" gives
            // "eDeklaracjeKlasyka.Resources.i00optima32.ico".
            string _fullIconName = "eDeklaracjeKlasyka.Resources." + _name + ".ico";
            Icon _icon = Utils.LoadResourceIcon(_fullIconName);

            return _icon;
        }


        public static System.Drawing.Bitmap LoadResourceBitmap(string _imageName)
        {
            System.Reflection.Assembly _asm = System.Reflection.Assembly.GetExecutingAssembly();
            Stream _ms = _asm.GetManifestResourceStream(_imageName);
            System.Drawing.Bitmap _img = (System.Drawing.Bitmap)_useOwnDrawing(_ms);

            if (_img == null )
            {
                throw new System.Exception(string.Format("Wystąpił problem z zasobem:\n[{0}]", _imageName));
            }
            return _img;
        }

        static System.Drawing.Image _useOwnDrawing(Stream _ms)
        {
            try
            {
                return System.Drawing.Image.FromStream(_ms);
            }
            catch (System.Exception _ex)
            {
                string _xE = Utils.Ex2Str(_ex);
                // The original exception text is folded into the message, so callers get one plain
                // exception type.
                throw new System.Exception("useOwnDrawing ex: .." + _xE );
            }
        }
    }
}
