/*
 * Reads mixture and compound details from the database by building keys from scenario or mixture
 * names. GetCompNameList combines GetNumCompounds and GetCompName, reading the stored count and
 * then the name at each position.
 */
using System.Collections.Generic;
using calnoVio.ScObj;

namespace calnoVio.Report
{
  public class Compounds
  {
    public List<string> GetCompoundList(string strMixName)
    {
      List<string> compList = new List<string>();
      return compList;
    }
    public string GetMixName(string strScenarioName)
    {
      string s;
      // Key is the scenario name followed by ".scenario.i.Mixture".
      s = SuperHelper.Db.GetDesc( string.Format( "{0}.scenario.i.Mixture", strScenarioName ) );
      return s;
    }
    public int GetNumCompounds( string strMixName )
    {
      int i;
      // Key is the mixture name followed by ".chem.i.n".
      i = SuperHelper.Db.GetInt( string.Format( "{0}.chem.i.n", strMixName ) );
      return i;
    }
    public List<double> GetCompIdList(string strMixName)
    {
      List<double> list = SuperHelper.Db.GetList(string.Format("{0}.chem.i.id", strMixName));
      return list;
    }
    public List<double> GetCompDataqbankIdList(string strMixName)
    {
      List<double> list = SuperHelper.Db.GetList(string.Format("{0}.scenario.i.cid", strMixName));
      return list;
    }
    public string GetCompName( string strMixName, int iPos )
    {
      string s;
      // The position is appended to the key, so names are stored one per index.
      s = SuperHelper.Db.GetDesc( string.Format( "{0}.chem.o.name.{1}", strMixName, iPos ) );
      return s;
    }
    public List<string> GetCompNameList(string strMixName)
    {
      List<string> s = new List<string>();
      
      int count = GetNumCompounds(strMixName);

      // A count of zero or less gives an empty list.
      for( int x = 0; x < count; x++ )
      {
        s.Add(GetCompName(strMixName, x));
      }
      return s;
    }
  }
}
