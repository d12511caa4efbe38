/*
 * Models one inline tag in a segment: its text, id, number, position and whether it opens
 * formatting, closes it or stands alone. The short constructor reads the type and id from the tag
 * text. XliffTagType maps the type back to an element name, and EqualLogically compares only id
 * and type.
 */
using System;
using System.Text.RegularExpressions;

namespace VelleLio.Common
{
  public class SegmentTag
  {
    public enum InsertRefuseReason
    {
        NoErrors,
        NoSuchNumberInSource,
        AlreadyExists
    }

    public enum SegmentTagType
    {
        PlaceHolder = 0, FormatStart, FormatEnd
    }

    public string XliffTagType
    {
        get
        {
            switch (TagType)
            {
                case SegmentTagType.FormatStart:
                    return "bpt";
                case SegmentTagType.FormatEnd:
                    return "ept";
                default:
                    return "ph";
            }

        }
    }

    public string TagText = "";
    public int TagId = 0;
    public int TagNumber = 0;
    public SegmentTagType TagType = SegmentTagType.PlaceHolder;
    public int PositionInText = -1;

    public SegmentTag(string tagText, int tagId, int tagNumber, int positionInText, SegmentTagType type)
    {
        TagText = tagText;
        TagId = tagId;
        TagNumber = tagNumber;
        PositionInText = positionInText;
        TagType = type;
    }

    public SegmentTag(string tagText, int tagNumber, int positionInTxt)
    {
      TagText = tagText;
      TagNumber = tagNumber;
      PositionInText = positionInTxt;

      // Determine the tag type
      if (tagText.StartsWith("<bpt")) TagType = SegmentTagType.FormatStart;
      if (tagText.StartsWith("<ept")) TagType = SegmentTagType.FormatEnd;
      if (tagText.StartsWith("<ph")) TagType = SegmentTagType.PlaceHolder;

      // Is there a Tag ID?
      Match m = Regex.Match(tagText, @"<(bpt|ept|ph)[^<]*?id=""(\d+)""", RegexOptions.Singleline);
      if (m.Success) TagId = int.Parse(m.Groups[2].Value);
    }

    public bool EqualLogically(SegmentTag tag)
    {
        return TagId == tag.TagId && TagType == tag.TagType;
    }
  }
}
