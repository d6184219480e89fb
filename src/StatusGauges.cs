/*
 * Starts the stamina and charisma gauges updating when the object starts. Callers can start or
 * stop both gauges together with StartUpdate and StopUpdate.
 */
using UnityEngine;
using Donuts;

public class StatusGauges : MonoBehaviour
{
    [SerializeField]
    private GaugeManager staminaGauge;

    [SerializeField]
    private GaugeManager charismaGauge;

    private void Start()
    {
        StartUpdate();
    }

    /// <summary>
    /// ステータスゲージの更新を開始する
    /// </summary>
    public void StartUpdate()
    {
        staminaGauge.StartUpdate();
        charismaGauge.StartUpdate();
    }

    /// <summary>
    /// ステータスゲージの更新を終了する
    /// </summary>
    public void StopUpdate()
    {
        staminaGauge.StopUpdate();
        charismaGauge.StopUpdate();
    }
}
