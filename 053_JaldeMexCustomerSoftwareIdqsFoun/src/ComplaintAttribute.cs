using System;
using System.Globalization;

/// <summary>
/// Assembly-level record of a complaint entry; it may be applied more than once.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
internal sealed class ComplaintAttribute : Attribute
{
    private string pilot;
    private string description;
    private ComplaintType type;
    private DateTime fixingDate;
    private string id;

    public string Pilot
    {
        get
        {
            return this.pilot;
        }
    }

    public string Description
    {
        get
        {
            return this.description;
        }
    }

    public ComplaintType Type
    {
        get
        {
            return this.type;
        }
    }

    public DateTime FixingDate
    {
        get
        {
            return this.fixingDate;
        }
    }

    public string Id
    {
        get
        {
            return this.id;
        }
    }


    public ComplaintAttribute(string fixingDate, string pilot, ComplaintType type, string id, string description)
    {
        // The date is parsed with the invariant culture so it reads the same on every machine. A
        // string that cannot be parsed throws FormatException.
        this.fixingDate = DateTime.Parse(fixingDate, CultureInfo.InvariantCulture);
        this.type = type;
        this.pilot = pilot;
        this.id = id;

        this.description = description;
    }
}
