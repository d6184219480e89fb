/*
 * Base class for the battle animation phases; each phase fires Next once and Finish once. onFinish
 * fires Next first if needed, then destroys the phase's objects, then calls Finish. The two flags
 * stop either callback from firing twice. The base Skip instead destroys the objects and raises
 * OnSkip without Next or Finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class PerforMatchBattlePhase : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> destroyRequiredObjects = null;    //フェイズ終了時にDestroyされるGameObjectのリスト

    public Action Finish;
    public Action OnSkip;
    public Action Next;

    private bool didFinish;

    private bool didNext;

    [SerializeField]
    protected PerforMatchBattleAnimationManager manager = null;

    public abstract void Initialize(TaskQueue queue);

    public abstract void Play();

    protected void onFinish()
    {
        if (didFinish) return;
        didFinish = true;

        if (!didNext) onNext();

        destroyAnimations();

        if (Finish != null)
            Finish();
    }

    protected void onNext()
    {
        if (didNext) return;
        didNext = true;

        if (Next != null)
            Next();
    }

    public virtual void Skip()
    {
        destroyAnimations();

        if (OnSkip != null)
            OnSkip();
    }

    /// <summary>
    /// A left click or touch in any frame is passed to onTouch, which does nothing unless a phase
    /// overrides it.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            onTouch();
        }
    }

    // クリック時の処理
    protected virtual void onTouch()
    {

    }

    protected virtual void destroyAnimations()
    {
        for (int i = 0; i < destroyRequiredObjects.Count; i++)
        {
            Destroy(destroyRequiredObjects[i]);
        }
    }
}
