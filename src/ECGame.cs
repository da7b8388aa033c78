/// <summary>
/// Global game object, created on first access, that owns the main camera and the time manager.
/// Each LateTick advances the camera first and then the time manager, both by the same delta.
/// </summary>
public class ECGame
{
    private static ECGame m_instance;

    private MainCamera m_mainCamera = new MainCamera();
    private ECTimeManager m_timeMgr = new ECTimeManager();

    public bool fighting = false;           //是否在战斗中
    public float AutoConnectTTL = 0.0f;     //自动重连剩余时间，大于0时不发送游戏数据

    public static ECGame Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ECGame();
            }
            return m_instance;
        }
    }

    public MainCamera MainCamera
    {
        get { return m_mainCamera; }
    }

    public ECTimeManager TimeMgr
    {
        get { return m_timeMgr; }
    }

    public void LateTick(float dt)
    {
        m_mainCamera.LateTick(dt);
        m_timeMgr.Tick(dt);
    }
}
