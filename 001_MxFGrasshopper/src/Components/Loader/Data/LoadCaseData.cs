/*
 * Plain field holder for one load case's attributes, with no logic; LoadCaseGoo wraps it for
 * Grasshopper.
 */
using Brinofen.Xml;

namespace MxFGrasshopper;

public class LoadCaseData
{
  public string LcDescription;
  public string LcType;
  public string FavUnfav;
  public int LcCategory;
  public int Level;
  public int Field;
  public bool ChangePsi;
  public double Psi0;
  public double Psi1;
  public double Psi2;
  public double Cprob;
  public bool Generated;
  public int Id;

  public LoadCaseData()
  {
  }
}
