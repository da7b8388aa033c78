/*
 * Shows one cooldown entry from the game's time manager as a radial NGUI sprite fill, with the
 * remaining seconds on an optional label. Refresh runs on Start, on every OnEnable and every
 * frame. While startTimeLeft is above zero the sprite is green and measured against MaxStartTime;
 * after that it is yellow and measured against MaxTime. When there is no entry or CurTime is not
 * positive, the component resets the gray sprite to white and deactivates its own GameObject.
 */
using UnityEngine;
/// <summary>
/// 按钮冷却倒计时
/// </summary>
public class ECCoolDownComponent : MonoBehaviour {
    private ECTimeManager _TimeMgr;//时间控制器

    /// <summary>
    /// When true, the fill shows the remaining fraction; when false, the elapsed fraction. For
    /// example, CurTime 3 and MaxTime 10 give a fill of 0.3 forward and 0.7 reversed.
    /// </summary>
    private bool _isForward = true;
    /// <summary>
    /// CD时间正向控制还是反向控制
    /// </summary>
    public bool IsForward{
        get { return _isForward; }
        set { _isForward = value; }
    }

    private UISprite _sprite;

    /// <summary>
    /// Key passed to GetCoolDownData to select which cooldown entry to show.
    /// </summary>
    public int CDIndex;

    /// <summary>
    /// 剩余冷却时间文本
    /// </summary>
    private UILabel _timeLeft;
    public UILabel TimeLeft{
        get{return _timeLeft;}
        set{_timeLeft = value;}
    }

    /// <summary>
    /// 灰色背景，配合CD完成进度进行反方向状态表现
    /// </summary>
    public UISprite GraySprite;

    // Use this for initialization
    void Start()
    {
        _TimeMgr = ECGame.Instance.TimeMgr;
        _sprite = this.gameObject.GetComponent<UISprite>();
        Refresh();
    }

    void OnEnable()
    {
        // Start runs only once, so re-enabling the object re-fetches these references and
        // refreshes at once.
        _TimeMgr = ECGame.Instance.TimeMgr;
        _sprite = this.gameObject.GetComponent<UISprite>();
        Refresh();
    }
	
	// Update is called once per frame
	void Update () {
        Refresh();
	}

    private void Refresh()
    {
        if (_TimeMgr == null || _sprite == null)
            return;
        // Forces a filled radial sprite on every call so the fill amount has a visible effect.
        if (_sprite.type != UIBasicSprite.Type.Filled)
        {
            _sprite.type = UIBasicSprite.Type.Filled;
        }
        if (_sprite.fillDirection != UIBasicSprite.FillDirection.Radial360)
        {
            _sprite.fillDirection = UIBasicSprite.FillDirection.Radial360;
        }
        CoolDownItem itemData = _TimeMgr.GetCoolDownData(CDIndex);
        bool isHide = true;
        //存在CD时间
        if (itemData != null && itemData.CurTime > 0)
        {

            this.gameObject.SetActive(true);
            isHide = false;

            if (_timeLeft != null)
            {
                if (!_timeLeft.gameObject.activeSelf)
                {
                    _timeLeft.gameObject.SetActive(true);
                }

                if (itemData.startTimeLeft <= 0)                
                {
                    // The "#.0" format drops a leading zero, so 0.5 seconds displays as ".5".
                    if(itemData != null && itemData.CurTime > 0)
                        _timeLeft.text = itemData.CurTime.ToString("#.0");
                    else
                        _timeLeft.text = "0.0";
                    _sprite.color = Color.yellow;
                    if (_isForward) {
                        _sprite.fillAmount = itemData.CurTime/itemData.MaxTime;
                    }
                    else { _sprite.fillAmount = (itemData.MaxTime - itemData.CurTime) / itemData.MaxTime; }
                }
                else
                {
                    if (itemData != null && itemData.startTimeLeft > 0)
                        _timeLeft.text = itemData.startTimeLeft.ToString("#.0");
                    else
                        _timeLeft.text = "0.0";
                    _sprite.color = Color.green;
                    if (_isForward) {
                        _sprite.fillAmount = itemData.startTimeLeft / itemData.MaxStartTime;
                    }
                    else { _sprite.fillAmount = (itemData.MaxStartTime - itemData.startTimeLeft) / itemData.MaxStartTime; }
                    
                }
            }
        }

        if (!isHide)
        {
            if (GraySprite != null)
            {
                // Dims the background to about 43% gray while a cooldown runs.
                float gray = 110 / 255f;
                GraySprite.color = new Color(gray, gray, gray);
            }
        }
        else
        {
            if (GraySprite != null)
            {
                GraySprite.color = new Color(1, 1, 1);
            }
            if (this.gameObject.activeSelf)
            {
                // Once inactive, this component's Update stops, so the display only returns when
                // something else re-enables the object and OnEnable refreshes it.
                this.gameObject.SetActive(false);
            }
        }
    }
}
