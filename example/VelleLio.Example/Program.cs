/*
 * Prints a segment as HTML, then the image for tag number 31, then the outcome of validating a
 * translation against that segment. SegmentHelper is given the editor's resource manager before
 * any rendering call. The source wraps Save in a bpt/ept pair with id 1 and ends with a
 * placeholder with id 2. The target keeps the pair but has no placeholder, and it says 3 where the
 * source says 2. The validation result is printed through its state, its error and warning counts
 * and its text form.
 */
using System;
using VelleLio.Common;

namespace VelleLio.Example
{
    /// <summary>
    /// Renders a segment's tags as HTML images and validates a translation of it.
    /// </summary>
    class Program
    {
        static void Main()
        {
            SegmentHelper.Initilize(SegmentEditor.Properties.Resources.ResourceManager);

            string source = "Press <bpt id=\"1\">&lt;b&gt;</bpt>Save<ept id=\"1\">&lt;/b&gt;</ept> to keep 2 files<ph id=\"2\">&lt;br/&gt;</ph>";
            string target = "Klicken Sie auf <bpt id=\"1\">&lt;b&gt;</bpt>Speichern<ept id=\"1\">&lt;/b&gt;</ept>, um 3 Dateien zu behalten";

            Console.WriteLine("Source as HTML:");
            Console.WriteLine(SegmentHelper.GetSourceAsHtml(source));
            Console.WriteLine("Tag number 31, drawn on the empty image:");
            Console.WriteLine(SegmentHelper.GetTagRepresentation(SegmentTag.SegmentTagType.PlaceHolder, 31));

            SegmentValidationResult result = SegmentHelper.Validate(source, target, 2, null);
            Console.WriteLine("Validation: {0} ({1} errors, {2} warnings): {3}",
                result.State, result.NumberOfErrors, result.NumerOfWarnings, result.ToText());
        }
    }
}
