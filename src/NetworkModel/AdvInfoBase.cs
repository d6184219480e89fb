/*
 * Holds scenario playback data received as JSON and plays the matching scenario when asked. The
 * stored scenarioType is cast to ScenarioKind. None plays nothing, and Adhoc passes adhocScript to
 * the player in place of a file path. Any other kind builds a file path from the three numbers
 * given. Playback goes through AdvPlayer, and the optional callback is attached to the player's
 * Finish event before it starts.
 */
using System;
using Common = Donuts.Common;
using Datas = Donuts.Datas;

/// ドナツで生成されたクラスのため、ゲーム開発において編集予定はありません。
/// 非同期通信で任意のデータをやり取りする際に使用します。

namespace NetworkModel
{
    /// <summary>
    /// シナリオ再生情報を保持するクラス
    /// </summary>
    public class AdvInfoBase
    {
        [Datas.JsonField]
        public long scenarioType { get; private set; }
        [Datas.JsonField]
        public string adhocScript { get; private set; }

        public void CheckScenarioType(long first, long second, long third, Action callback = null)
        {
            long[] advNum = { first, second, third };
            setScenarioType(advNum, callback);
        }
        
        private void setScenarioType(long[] advNum, Action callback)
        {
            ScenarioKind scenarioKind = (ScenarioKind)scenarioType;
            if (scenarioKind == ScenarioKind.None) { return; }//再生するシナリオはなし

            if (scenarioKind == ScenarioKind.Adhoc)
            {
                playScenario(adhocScript, callback);
            }
            else
            {
                playScenario(scenarioKind.GetFilePath(advNum[0], advNum[1], advNum[2]), callback);
            }
        }

        private void playScenario(string filePath, Action callback)
        {
            AdvPlayer.CreateInstance(filePath, player =>
            {
                if (callback != null) player.Finish += callback;
                player.Play(true, true, AdvPlayer.SkipType.HasRecollection);
            }, null);
        }
    }
}
