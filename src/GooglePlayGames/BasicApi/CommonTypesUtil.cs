/*
 * Reports success only for ResponseStatus values whose integer value is above zero.
 */
namespace GooglePlayGames.BasicApi {

  public class CommonTypesUtil {
    public static bool StatusIsSuccess(ResponseStatus status) {
      return (int)status > 0;
    }
  }
}
