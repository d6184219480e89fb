/*
 * Carries the live preparation response into the pre-live scene, where PvpPreLiveManager reads it
 * in Start.
 */
using Donuts;
using NetworkModel;

public class PvpPrepareLoadParameter : ISceneLoadParameter
{
    public PvpPrepareLoadParameter(ResPvpLivePreparation res)
    {
        ResPvpLivePreparation = res;
    }

    public ResPvpLivePreparation ResPvpLivePreparation { get; private set; }
}
