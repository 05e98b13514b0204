/*
 * Read-only summary of one supports row, holding its address parts and codes. Entry and
 * SortDriveBy build display and sort strings from the house number and the street name.
 */
using System.Text;
using Csla;
using System.Data.Common;
using Csla.Data;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
  public class SupportsInfo : ReadOnlyBase<SupportsInfo>
  {
    #region persistent properties
    int oid;
    string iD = string.Empty;
    string sTREETNAME = string.Empty;
    double? hOUSENUM;
    string lightArmCode = string.Empty;
    string poleCode = string.Empty;
    string armCode = string.Empty;
    #endregion

    #region properties
    public int Oid { get { return oid; } }
    public string ID { get { return iD; } }
    public string STREETNAME { get { return sTREETNAME; } }
    public double? HOUSENUM { get { return hOUSENUM; } }
    public string LightArmCode { get { return lightArmCode; } }
    public string PoleCode { get { return poleCode; } }
    public string ArmCode { get { return armCode; } }
    /// <summary>
    /// Puts the house number first when there is one. For example, number 12 and street X give "12
    /// X".
    /// </summary>
    public string Entry
    {
      get 
      {
        if (this.hOUSENUM.HasValue)
        {
          return this.hOUSENUM.ToString() + " " + this.sTREETNAME;
        }
        else
        {
          return this.sTREETNAME;
        }
      }
    }
    /// <summary>
    /// Puts the street first, then the number zero-padded to seven digits, so text sorting groups
    /// by street and orders numbers numerically. For example, 5 becomes 0000005 and sorts before 12
    /// as 0000012. With no number only the street is returned, and that sorts before the same
    /// street's numbered entries.
    /// </summary>
    public string SortDriveBy
    {
      get
      {
        if (this.hOUSENUM.HasValue)
          return this.sTREETNAME + " " + string.Format("{0:0000000}", this.hOUSENUM);
        else
          return this.sTREETNAME;
      }
    }

    #endregion

    #region construction

    private SupportsInfo()
    {
    }

    internal SupportsInfo(SafeDataReader dr)
    {
      Fetch(dr);
    }

    #endregion

    #region data access

    private void Fetch(SafeDataReader dr)
    {
      // The key comes from _cgSupportsOid, the same column that event rows use to point to their
      // parent.
      oid = dr.GetInt32("_cgSupportsOid");
      iD = dr.GetString("_ID");
      sTREETNAME = dr.GetString("_STREETNAME");
      hOUSENUM = DatabaseUtilities.GetDouble(dr, "_HOUSENUM");
      lightArmCode = dr.GetString("_LightArmCode");
      poleCode = dr.GetString("_PoleCode");
      armCode = dr.GetString("_ArmCode");
    }

    #endregion
    protected override object GetIdValue()
    {
      return oid;
    }

  }
}
