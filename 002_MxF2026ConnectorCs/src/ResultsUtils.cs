/*
 * Builds a custom numeric format string from a digit count, for example 3 gives "0.000" and 0
 * gives "0.".
 */
namespace Brinofen {
  public static class ResultsUtils {
    static public string NumberFormat(int nPrecision) { return "0." + new string('0', nPrecision); }
  }
  public class ResultsProperties {
    readonly public short Prec;
    readonly public string NumberFormat;

    public ResultsProperties(short nPrec) {
      Prec = nPrec; NumberFormat = ResultsUtils.NumberFormat(Prec);
    }
  }
}
