// Stand-in for DotNetMagic (Crownwood.Magic.Common.ResourceHelper): loads a bitmap from an
// embedded resource of the assembly that holds a given type.
using System;
using System.Drawing;
using System.IO;

namespace Crownwood.Magic.Common
{
    /// <summary>
    /// Reads images embedded in assemblies.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// Returns the bitmap stored as the embedded resource strResource in the assembly of
        /// assemblyType.
        /// </summary>
        public static Bitmap LoadBitmap(Type assemblyType, string strResource)
        {
            using (Stream stream = assemblyType.Assembly.GetManifestResourceStream(strResource))
            {
                using (Bitmap bitmap = new Bitmap(stream))
                {
                    // A copy, so the bitmap does not depend on the stream staying open.
                    return new Bitmap(bitmap);
                }
            }
        }
    }
}
