/*
 * Shows touch feedback while active: Awake sets up a pool of up to 10 tap effects under this
 * object, publishes Instance and hides itself, so Update runs only between Show and Hide. Show
 * also turns off multi-touch and Hide restores it. A press places a pooled tap effect at the
 * pointer; while the button is held, later frames move the swipe effect instead.
 */
using Donuts.Datas;
using UnityEngine;

public class TouchSwipeEffect : MonoBehaviour
{
    const int MaxCount = 10;

    [SerializeField]
    GameObject touchEffectBase;

    [SerializeField]
    Transform swipeEffect;

    Pool PoolOfTouchEffect;

    public static TouchSwipeEffect Instance { get; private set; }

    void Awake()
    {
        PoolOfTouchEffect = Pool.GetObjectPool(touchEffectBase.gameObject);
        PoolOfTouchEffect.transform.SetParent(transform, false);
        PoolOfTouchEffect.maxCount = MaxCount;

        Instance = this;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Input.multiTouchEnabled = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Input.multiTouchEnabled = true;
    }

    void Update()
    {
        if (Input.GetMouseButton((int)MouseButton.LeftMouse))
        {
            Vector3 mousePos = GameUtility.ConvertScreenPosToWorldPos(Input.mousePosition);
            mousePos.z = 10;

            if (Input.GetMouseButtonDown((int)MouseButton.LeftMouse))
            {
                GameObject obj = PoolOfTouchEffect.GetInstance();
                // No effect is placed when the pool gives back null.
                if (null != obj)
                    obj.transform.position = mousePos;
            }
            else
            {
                swipeEffect.position = mousePos;
            }
        }
    }
}
