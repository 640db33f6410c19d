/*
 * Runs a Spanish sentence, repeated five times, through Zip compression and back when the
 * component starts, then shows the original, compressed and restored strings in the Text field. If
 * any step throws, it shows the exception text instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Assets.SimpleZip
{
    public class Example : MonoBehaviour
    {
        public Text Text;

        public void Start()
        {
            try
            {

                var sb = "El perro de San Roque no tiene rabo porque Ramón Rodríguez se lo ha robado.";
                sb = sb + sb + sb + sb + sb;

                string compressed = Zip.CompressToString(sb);

                string decompressed = Zip.Decompress(compressed);

                Text.text = string.Format("Plain text: {0}\n\nCompressed: {1}\n\nDecompressed: {2}", sb, compressed, decompressed);

            }
            catch (Exception exc)
            {
                Text.text = exc.ToString();
            }
        }
    }

}
