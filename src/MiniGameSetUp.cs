/*
 * Base for set-up steps: Awake subscribes SetUp to the controller's start, disable or enable event
 * according to SetUpType, so each component runs at exactly one of those moments.
 */
using UnityEngine;


public abstract class MiniGameSetUp : MonoBehaviour
{
    public enum Type
    {
        OnStart,
        OnDisable,
        OnEnable
    }
    public Type SetUpType;
    public MiniGameController controller => transform.GetComponent<MiniGameController>();
    public void Awake()
    {
        if (controller)
        {
            // Start handlers run before the load event; enable and disable handlers run each time
            // the object is enabled or disabled.
            switch (SetUpType)
            {
                case Type.OnStart:
                    controller.StartSetUpAction += SetUp;
                    break;
                case Type.OnDisable:
                    controller.DisableSetUpAction += SetUp;
                    break;
                case Type.OnEnable:
                    controller.EnableSetUpAction += SetUp;
                    break;
            }
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    public abstract void SetUp();
}
