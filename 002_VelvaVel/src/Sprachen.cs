/*
 * Pairs an arbitrary object with a culture and picks, from a list of such pairs, the one that best
 * matches a given culture.
 */
using System;
using System.Globalization;

namespace VelvaVel
{
    public class Sprachen
    {
        object refObject;
        /// <summary>
        /// Object mit der Sprachangabe
        /// </summary>
        public object RefObject { get { return refObject; } set { refObject = value; } }
        CultureInfo cultureInfo;
        /// <summary>
        /// Die CultureInfo des angehängten Objektes
        /// </summary>
        public CultureInfo CultureInfo { get { return cultureInfo; } set { cultureInfo = value; } }
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VelvaVel.Sprachen"/> Klasse.
        /// </summary>
        public Sprachen(object refObject, CultureInfo cultureInfo)
        {
            RefObject = refObject;
            CultureInfo = cultureInfo;
        }
        /// <summary>
        /// Tries, in order: the same LCID, then an item equal to the given culture's parent, then
        /// an item sharing that parent, and otherwise the first item. For de-AT with items de and
        /// en-US the second pass returns de; with only de-DE, the third pass matches through the
        /// shared parent de. A null or empty list gives null.
        /// </summary>
        public static Sprachen GibPassendeCultur(Sprachen[] liste, CultureInfo currentCultur)
        {
            if (liste != null && liste.Length > 0)
            {
                foreach (Sprachen item in liste)
                    if (item.CultureInfo.LCID == currentCultur.LCID)
                        return item;
                foreach (Sprachen item in liste)
                    if (item.CultureInfo.IetfLanguageTag == getParrentCI(currentCultur).IetfLanguageTag)
                        return item;
                foreach (Sprachen item in liste)
                    if (getParrentCI(item.CultureInfo).IetfLanguageTag == getParrentCI(currentCultur).IetfLanguageTag)
                        return item;
                return liste[0];
            }
            return null;
        }
        public static CultureInfo getParrentCI(CultureInfo ci)
        {
            // A neutral culture's parent is the invariant culture, whose tag is empty, so the
            // culture itself is returned: de stays de, while de-CH becomes de.
            if (ci.Parent.IetfLanguageTag != "")
                return ci.Parent;
            return ci;
        }
    }
}
