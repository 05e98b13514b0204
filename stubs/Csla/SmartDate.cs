// Stand-in for CSLA .NET: a date that may be empty and reads and writes as text, with only the members that src/ calls.
using System;
using System.Globalization;

namespace Csla
{
  /// <summary>
  /// An empty text is an empty date. Text is parsed and formatted with the invariant culture, so
  /// "05/09/24" is 9 May 2024 on any machine; FormatString applies whenever Text is read.
  /// </summary>
  [Serializable()]
  public class SmartDate
  {
    private DateTime date = DateTime.MinValue;
    private bool isEmpty = true;
    private string formatString = "d";

    public string FormatString
    {
      get { return formatString; }
      set { formatString = value; }
    }

    public DateTime Date
    {
      get { return date; }
    }

    public string Text
    {
      get { return isEmpty ? string.Empty : date.ToString(formatString, CultureInfo.InvariantCulture); }
      set
      {
        if (string.IsNullOrEmpty(value))
        {
          date = DateTime.MinValue;
          isEmpty = true;
        }
        else
        {
          date = DateTime.Parse(value, CultureInfo.InvariantCulture);
          isEmpty = false;
        }
      }
    }

    /// <summary>
    /// True when the text names the same date, or both are empty.
    /// </summary>
    public static bool operator ==(SmartDate date1, string date2)
    {
      SmartDate other = new SmartDate();
      other.Text = date2;
      return date1.isEmpty == other.isEmpty && date1.date == other.date;
    }

    public static bool operator !=(SmartDate date1, string date2)
    {
      return !(date1 == date2);
    }

    public override bool Equals(object obj)
    {
      SmartDate other = obj as SmartDate;
      return other != null && other.isEmpty == isEmpty && other.date == date;
    }

    public override int GetHashCode()
    {
      return date.GetHashCode();
    }

    public override string ToString()
    {
      return Text;
    }
  }
}
