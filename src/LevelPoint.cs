/*
 * Anchors a level button to a 3D point on the map and scrolls the map camera along z with mouse or
 * touch drags. Each Update reads input, moves the camera, projects this point into NGUI space to
 * place the button, and scales the button inversely with camera distance. All instances share the
 * static mainCamera, and s_MoveDriver lets one active instance apply inertia and bounce each
 * frame. Camera z is held between -370 and -100; holding at -100 advances the scene, and letting
 * go above -150 bounces back to -150. SetUI must run first, as Update returns early until levelUI
 * is set.
 */
using UnityEngine;
using System;

public class LevelPoint : MonoBehaviour 
{
	/// <summary>
	/// The button scale is this divided by the point-to-camera distance, so 180 units gives 1 and
	/// 360 gives 0.5.
	/// </summary>
	private const float Fomat = 180.0f;

	public Transform levelUI;

	public static GameObject mainCamera;
	/// <summary>
	/// The single instance that runs inertia and bounce; it is replaced whenever it is null or
	/// inactive.
	/// </summary>
	private static LevelPoint s_MoveDriver;
    private Camera camera;
    private Transform point;


	private int m_nCurrentLock = 0;
	private bool bMoveBounce = false;
	/// <summary>
	/// Mouse and camera positions captured at press; drag offsets are measured from both.
	/// </summary>
	Vector3 m_TouchStartPos = new Vector3(0,0,0);
	Vector3 cameraPos = new Vector3(0,0,0);
	
	/// <summary>
	/// Time2 follows the held position each frame and Time1 takes the release position; their y gap
	/// sets fling speed and direction.
	/// </summary>
	Vector3 m_TouchPosTime1;
	Vector3 m_TouchPosTime2;
	float  fSpeed = 0.0f;
	bool bContinueMove = false;
	float scale = 1.0f;
	/// <summary>
	/// Bounce speed, in units per second.
	/// </summary>
	float fDistance = 8.0f;
	private bool bTouchMove = false; //正在选关界面显示弹窗时,不允许滚动
	bool  bTouchMouse = false; 

	private void Init()
	{
        mainCamera = transform.parent.parent.Find("Main Camera").gameObject;
        camera = mainCamera.transform.GetComponent<Camera>();
        point = transform;
		// The camera is only placed by level after the endless tutorial is done and outside a
		// first entry; a lock of 0 falls back to CurrentSceneLevel minus one.
		if(TutorialManager.Instance.CheckEndLessTutorialFinish && !GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() -1])
		{
			if(m_nCurrentLock ==0)
			{
				m_nCurrentLock = TeamManager.CurrentSceneLevel - 1;
			}
        	// Each level step is 23 units of z from -370, so a lock of 3 puts the camera at -301.
        	mainCamera.transform.localPosition = new Vector3(mainCamera.transform.position.x,175f,-370.0f + 23 * m_nCurrentLock);
		}
	}

	private void Update()
	{
        if (this.levelUI == null)
        {
            return;
        }
        
		TouchMoveScene();
        levelUI.position = CommonFuns.WorldToNguiPos(this.camera, point.position);
		scale = Fomat / Vector3.Distance(point.position,mainCamera.transform.position);
		// During a first entry the button keeps its position update but not its distance scale.
		if(!GlobalConst.isFirstEnterMap[UISystem.Instance.selectLevelUIMgr.getScene() -1])
		{
        	levelUI.localScale = Vector3.one * scale;
		}
	}
	
	private void TouchMoveScene()
	{
		if(bTouchMove)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			m_TouchStartPos = Input.mousePosition;
			cameraPos = mainCamera.transform.position;
			bMoveBounce = false;
			bContinueMove = false;
			m_TouchPosTime1 = Input.mousePosition;
			m_TouchPosTime2 = Input.mousePosition;
		}
		if (Input.GetMouseButton(0)&& !UISystem.Instance.selectLevelUIMgr.GetChangeScene())
		{
			m_TouchPosTime2 = Input.mousePosition;
			// At the near bound an upward drag holds z at -370; a downward drag moves forward by a
			// sixth of the pixel distance, so 60 pixels down adds 10 to z.
			if(mainCamera.transform.position.z == -370.0f)
			{
				if(Input.mousePosition.y >= m_TouchStartPos.y)
				{
					mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175.0f, -370.0f);
				}
				else
				{
					mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175.0f, cameraPos.z - (Input.mousePosition.y-m_TouchStartPos.y)/6);
				}
				
			}
			else if (mainCamera.transform.position.z == -100.0f)
			{
				// While held exactly at the far bound, each held frame asks the manager to move to
				// the next scene.
				UISystem.Instance.selectLevelUIMgr.SetScene(UISystem.Instance.selectLevelUIMgr.getScene()+1);
			}
			else
			{
				mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175.0f, cameraPos.z - (Input.mousePosition.y-m_TouchStartPos.y)/6);
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			UISystem.Instance.selectLevelUIMgr.SetChangeScene(false);
			if(mainCamera.transform.position.z > -150)
			{
				bMoveBounce = true;
			}
			m_TouchPosTime1 = Input.mousePosition;
			// A fling starts only when the y gap between the last held frame and the release
			// exceeds 10 pixels, and the gap becomes the starting speed.
			if(Math.Abs(m_TouchPosTime2.y - m_TouchPosTime1.y) >10)
			{
				bContinueMove = true;
				fSpeed = Math.Abs(m_TouchPosTime2.y - m_TouchPosTime1.y); 
			}
		}
		
		if (s_MoveDriver == null || !s_MoveDriver.isActiveAndEnabled)
		{
			s_MoveDriver = this;
		}
		if (s_MoveDriver == this)
		{
			MoveBounce();
			ContinueMove();
		}
		// Clamping runs after inertia and bounce; the far limit is skipped while bouncing, so the
		// bounce can bring z back from beyond -100.
		if(mainCamera.transform.position.z < -370.0f)
		{
			mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175f, -370.0f);
		}
		else if(mainCamera.transform.position.z > -100.0f && !bMoveBounce)
		{
			mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175f, -100.0f);
		}
	}
	
	private void ContinueMove()
	{
		if(bContinueMove)
		{
			if(bTouchMouse)
			{
				fSpeed = 0;
				bTouchMouse = false;
			}
			// Speed is capped at 10 and drops 0.1 per frame, so a fling lasts at most about 100
			// frames.
			if(fSpeed >= 10)
			{
				fSpeed = 10;
			}
			fSpeed -= 0.1f;
			// A release below the last held position moves z forward; otherwise it moves back.
			if (m_TouchPosTime1.y < m_TouchPosTime2.y)
			{
				cameraPos.z = mainCamera.transform.position.z + fSpeed*Time.deltaTime;
			}
			else
			{
				cameraPos.z = mainCamera.transform.position.z - fSpeed*Time.deltaTime;
			}
			// Inertia applies only while z is between -370 and -120; every stop path clears both y
			// values and starts a bounce if z is above -150.
			if(mainCamera.transform.position.z <= -120.0f)
			{
				if(mainCamera.transform.position.z >= -370.0f)
				{
					mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175.0f, cameraPos.z);
					if(fSpeed <=0)
					{
						bContinueMove = false;
						m_TouchPosTime2.y = 0;
						m_TouchPosTime1.y = 0;
						if(mainCamera.transform.position.z > -150.0f)
						{
							bMoveBounce = true;
						}
					}
				}
				else
				{
					bContinueMove = false;
					m_TouchPosTime2.y = 0;
					m_TouchPosTime1.y = 0;
					if(mainCamera.transform.position.z > -150.0f)
					{
						bMoveBounce = true;
					}
				}
			}
			else
			{
				bContinueMove = false;
				m_TouchPosTime2.y = 0;
				m_TouchPosTime1.y = 0;
				if(mainCamera.transform.position.z > -150.0f)
				{
					bMoveBounce = true;
				}
			}
			
		}
	}
	
	private void MoveBounce()
	{
		if(bMoveBounce)
		{
			// Bounce pulls z down by fDistance per second until it falls to -150 or below, then
			// snaps to exactly -150 and ends.
			if(mainCamera.transform.position.z > -150.0f)
			{
				mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175, mainCamera.transform.position.z - fDistance * Time.deltaTime);
			}
			else
			{
				mainCamera.transform.localPosition = new Vector3(cameraPos.x, 175, -150);
				bMoveBounce = false;
			}
		}
	}
	
	#region Function

    public void SetUI(Transform ui, int iLock)
    {
		// The lock is stored before Init, because Init reads it to place the camera; Init also
		// resolves the camera used by the projection below.
		m_nCurrentLock = iLock;
		Init();
        levelUI = ui;
        levelUI.position = CommonFuns.WorldToNguiPos(this.camera, point.position);
    }

	public void SetTouchMove(bool touchMove)
	{
		bTouchMove = touchMove;
	}

	public void SetTouchMouse(bool bTouch)
	{
		bTouchMouse = bTouch;
	}

	/// <summary>
	/// Compares local z, while the drag code tests world z.
	/// </summary>
	public static bool IsOriginalPosForCamera()
	{
		bool result = true;
		if (mainCamera.transform.localPosition.z != -370.0f)
		{
			return false;
		}
		return result;
	}

	public static void ResetCameraPos()
	{
		mainCamera.transform.localPosition = new Vector3(mainCamera.transform.position.x, 175.0f, -370.0f);
	}

    #endregion

}
