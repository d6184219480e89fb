/*
 * Carries what the live stage scene needs at load: the live type, an integer calibration offset
 * and, for normal play, the server's start response.
 */
using Donuts.Common;
using Donuts.Network;

public class LiveStageLoadParameter : ISceneLoadParameter
{
  public LiveStageLoadParameter( NetworkModel.ResLiveStageStart data, LiveType type = LiveType.Normal )
  {
    Type = type;
    Calibration = Player.Instance.Option.LiveStage.Calibration;
    Data = data;
  }

  /// <summary>
  /// Leaves Data null, which suits test and calibration runs, where LiveStageManager does not read
  /// Data.
  /// </summary>
  public LiveStageLoadParameter( LiveType type, int calibration )
  {
    Type = type;
    Calibration = calibration;
  }

  public LiveType Type { get; private set; }
  public int Calibration { get; private set; }

  public NetworkModel.ResLiveStageStart Data { get; private set; }
}
