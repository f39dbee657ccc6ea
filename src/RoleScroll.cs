/*
 * Swipeable horizontal strip of role panels driven by a RectMove in 16.16 fixed point. Drag events
 * shift the motion and lay out the panels directly. Pointer release lets RectMove pick the page,
 * and Update eases toward it while no pointer is down. With loop on, panels leaving one side of
 * the screen are moved to the other, and the close button, title and change button follow the
 * nearest panel. BtnClose hides the guide panel and, during a game, resumes the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoleScroll : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public RectMove move;
	public GameObject[] roles;

	/// <summary>
	/// Panel size in pixels, also used as the page step; Start applies it to every panel's
	/// sizeDelta.
	/// </summary>
	const int roleWidth = 950;
	const int roleHeight = 950;

	public bool loop;

	//文字介绍和按钮调整
	public GameObject SettinglObj;

    public GameObject GameGuidePanelObj;
    public GameObject closeButton;
    private Vector3 closeButtonPosOffset;
	public GameObject titleText;
	private Vector3 titleTextPosOffset;

	public GameObject changeButton;
	private Vector3 changeButtonPosOffset;
    [SerializeField]
    private Vector2 startPoint;
    [SerializeField]
    private Vector2 endPoint;
	
    private Vector2 mouseDownPos;

    private bool _pressed = false;

    void SetObjsPosition(GameObject objs, Vector3 objsPosOffset)
    {
        // Finds the panel that puts the object nearest the centre, meaning the smallest absolute
        // value of panel x plus offset x. The object then sits at that panel's x plus its offset,
        // with the stored y and z.
        float nearestDis = Mathf.Abs(roles[0].transform.localPosition.x + objsPosOffset.x);
        int nearestIndex = 0;
        for (int i = 0; i < roles.Length; i++)
        {
            Vector3 pos = roles[i].transform.localPosition;
			float thisDis = Mathf.Abs(pos.x + objsPosOffset.x);
            if (nearestDis > thisDis)
            {
                nearestDis = thisDis;
                nearestIndex = i;
            }
        }
        float posX = roles[nearestIndex].transform.localPosition.x + objsPosOffset.x;
		objs.transform.localPosition = new Vector3(posX, objsPosOffset.y, objsPosOffset.z);
    }

	void SetRolesPosition()
	{
        // Lays panels out edge to edge from the integer part of move.x, with panel i at x plus i
        // times step; the wrap steps below then adjust this.
        int rolePos = move.x >> 16;
		for (var i = 0; i < roles.Length; i++)
		{
			Vector3 rolePosition = roles[i].transform.localPosition;
                rolePosition.x = rolePos;
			
			roles[i].transform.localPosition = rolePosition;
            rolePos += move.x_step;
		}
		
		if(loop == true)
		{
            rolePos = move.x >> 16;
            // Dragged right: panels past (Screen.width + step) / 2 move one step left of their
            // right-hand neighbour, walking down from the last panel. For example, with a 1080
            // pixel screen, step 950 and x of 100, panels at 100, 1050 and 2000 become 100, -1800
            // and -850.
            if (rolePos >= 0)
			{
				for (int i = roles.Length-1; i >= 0 ; i--)
				{
					if (roles[i].transform.localPosition.x > (Screen.width+move.x_step)/2)
					{
						Vector3 releasePos;
						if(i == roles.Length-1)
						{
							releasePos = roles[0].transform.localPosition;
						}
						else
						{
							releasePos = roles[i+1].transform.localPosition;
						}
						
						releasePos.x -= move.x_step;
						roles[i].transform.localPosition = releasePos;
					}
				}

				Vector3 lastRolePos = roles[0].transform.localPosition;

				// After a full cycle, x is rebased to the first page's position and the target is
				// shifted with it, keeping fixed-point values small.
				if (rolePos >= (roles.Length-1) * move.x_step&&lastRolePos.x <= 0)
				{
					move.x_aim += (int)(lastRolePos.x*65536) - move.x;
					move.x = (int)(lastRolePos.x*65536);
				}

			}
            else if(rolePos < 0)
			{
                // Dragged less than half a screen left: the last panel is placed one step left of
                // panel 0, filling the left side.
                if (rolePos > -Screen.width / 2)
				{
						Vector3 releasePos;

						releasePos = roles[0].transform.localPosition;
					
						releasePos.x -= move.x_step;
						roles[roles.Length-1].transform.localPosition = releasePos;
				}else if (rolePos < -(Screen.width + move.x_step) /2)
				{
					for (int i = 0; i < roles.Length; i++)
					{
						if(roles[i].transform.localPosition.x < -(Screen.width + move.x_step)/2)
						{
							Vector3 releasePos;
							if(i == 0)
							{
								releasePos = roles[roles.Length-1].transform.localPosition;
							}
							else
							{
								releasePos = roles[i-1].transform.localPosition;
							}
							
							releasePos.x += move.x_step;
							roles[i].transform.localPosition = releasePos;
						}
					}
						Vector3 lastRolePos = roles[0].transform.localPosition;
					    if (rolePos < -(roles.Length-1) * move.x_step&&lastRolePos.x >= 0)
						{
							move.x_aim += (int)(lastRolePos.x*65536) - move.x;
							move.x = (int)(lastRolePos.x*65536);
						}
				}
			}
		}
        // The followers are placed after the panels, so they track the final wrapped positions.
        SetObjsPosition(closeButton, closeButtonPosOffset);
		SetObjsPosition(titleText, titleTextPosOffset);
		SetObjsPosition(changeButton, changeButtonPosOffset);
	}
	
	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
		_pressed = true;
		startPoint = eventData.pressPosition;
    }
	public void OnDrag(PointerEventData eventData)
    {
		_pressed = true;
		endPoint = eventData.position;
		// Previous minus current pointer x. Dragging right gives a negative delta, which XMoveMove
		// turns into a larger x, moving the panels right.
		int x_delta = (int)(startPoint.x-endPoint.x);
		move.XMoveMove(x_delta);
		SetRolesPosition();

		startPoint = endPoint;
		
    }

	public void OnEndDrag(PointerEventData eventData)
	{
		_pressed = false;
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		_pressed = true;
		mouseDownPos = eventData.position;
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		_pressed = false;
		// Release lets RectMove choose the page from the last drag delta and the distance moved;
		// Update then eases toward it.
		move.XMoveUp();
	}
	
	int SelectedRoleIndex()
	{
		for (int i = 0; i < roles.Length; i++)
		{
			// The panel within 10 pixels of the centre counts as selected; when none is, 0 is
			// returned.
			if(Mathf.Abs(roles[i].transform.localPosition.x) < 10)
			{
				return i;
			}
		}
		return 0;
	}
	
	void Awake()
	{
		move = new RectMove();

        // Each object's starting local position becomes its offset from a panel. Awake runs before
        // the first layout in Start, so these offsets are ready in time.
        closeButtonPosOffset = closeButton.transform.localPosition;

		titleTextPosOffset = titleText.transform.localPosition;

		changeButtonPosOffset = changeButton.transform.localPosition;
	}
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < roles.Length; i++)
		{
			RectTransform roleRectTransform = roles[i].GetComponent<RectTransform>();
			roleRectTransform.sizeDelta = new Vector2(roleWidth, roleHeight);
		}

		move.x = 0;
		move.x_aim = 0;

		move.XMoveSet(0,roles.Length, roleWidth, loop);
		move.XMoveInto();
		
		SetRolesPosition();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (! _pressed)
		{
			move.XMoveUpdate();
			SetRolesPosition();
		}
		
	}

    public void BtnClose()
    {
        SoundManager.Instance.buttonSource.Play();
        ButtonManagerOfMain.instance.gameGuidePanel.transform.GetChild(3).gameObject.SetActive(true);
        GameGuidePanelObj.SetActive(false);
		// The timer and tutorial flags change only once a game has started. The current mode's
		// PlayerPrefs key is set to 1 the first time.
		if (ButtonManagerOfMain.instance.startGame)
		{
			TimeController.instance.isPauseTime = false;
			if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
			{
				if (PlayerPrefs.GetInt("AdvanceTutorial") == 0)
				{
					TimeController.instance.isPauseTime = false;
					PlayerPrefs.SetInt("AdvanceTutorial", 1);
					print("is pause time : " + TimeController.instance.isPauseTime);
				}
			}
			else
			{
				if (PlayerPrefs.GetInt("ClassicTutorial") == 0)
				{
					TimeController.instance.isPauseTime = false;
					PlayerPrefs.SetInt("ClassicTutorial", 1);
					print("is pause time : " + TimeController.instance.isPauseTime);
				}
			}
		}
    }
}
