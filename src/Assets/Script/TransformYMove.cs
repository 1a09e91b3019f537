using System;
using UnityEngine;

public class TransformYMove : MonoBehaviour
{
	public float					speed = 280f;

	public float					targetY = 700f;

	public Action					cb;

	/// <summary>
	/// Direction of travel: 1 moves up, -1 moves down, 0 stops movement.
	/// </summary>
	private int						ori;

	public MenuManager				menus;

	private float					wait;

	private float					startY;

	/// <summary>
	/// Delay before the return trip; a negative value means there is no return trip.
	/// </summary>
	private float					backWait;

	public Action					startCB;

	public Action					backCB;

	private void Start()
	{
	}

	/// <summary>
	/// Shows child 1 and hides child 2, so the object needs at least three children.
	/// </summary>
	public void deactive()
	{
		transform.GetChild(1).gameObject.SetActive(true);
		transform.GetChild(2).gameObject.SetActive(false);
	}

	public void backToPool()
	{
		gameObject.SetActive(false);
		transform.Translate(0f, 0f, 50f);
		MainMenuUpdater.playerPool.Push(this);
	}

	/// <summary>
	/// Nudges 40 units toward startY at speed 300 after a 0.02 s delay. The -1 back delay means no
	/// return trip.
	/// </summary>
	public void smallMoveBack()
	{
		speed = 300f;
		if (transform.localPosition.y > startY)
		{
			startMove(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y - 40f, transform.localPosition.z, 0.02f, -1f);
		}
		else
		{
			startMove(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y + 40f, transform.localPosition.z, 0.02f, -1f);
		}
	}

	public void littleMoveBack()
	{
		speed = 125f;
		if (transform.localPosition.y > startY)
		{
			startMove(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y - 10f, transform.localPosition.z, 0.05f, -1f);
		}
		else
		{
			startMove(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y + 10f, transform.localPosition.z, 0.05f, -1f);
		}
		// Hands backCB to cb so it fires when this short move ends.
		cb = backCB;
		backCB = null;
	}

	public void moveBack()
	{
		// Returns to startY after backWait. Since backDelay defaults to -1, the return does not
		// queue another trip back.
		startMove(transform.localPosition.x, transform.localPosition.y, startY, transform.localPosition.z, backWait);
		// Fires when the return starts moving, once its delay has run out.
		startCB = backCB;
	}

	public void startMove(float xPos, float fromY, float toY, float z, float delay = 0f, float backDelay = -1f)
	{
		targetY = toY;
		// Equal positions give 1, and movement snaps and stops on the next frame.
		ori = ((!(fromY > toY)) ? 1 : (-1));
		// Translate takes offsets, so subtracting the current position places the object at xPos,
		// fromY, z when it is unrotated.
		transform.Translate(xPos - transform.localPosition.x, fromY - transform.localPosition.y, z - transform.localPosition.z);
		wait = delay;
		startY = fromY;
		backWait = backDelay;
		// For example, backDelay 0.5 runs moveBack on arrival, which waits 0.5 s and then heads
		// back to fromY.
		if (backDelay >= 0f)
		{
			cb = moveBack;
			startCB = null;
		}
	}

	private void Update()
	{
		// Movement and delays advance only while menus is unset or the end-game menu is active.
		if ((bool)menus && menus.activeMenu != MenuManager.menus.endGameMenu)
		{
			return;
		}
		if (wait > 0f)
		{
			wait -= Time.deltaTime;
			return;
		}
		if (startCB != null)
		{
			Action startAction = startCB;
			startCB = null;
			startAction();
		}
		if (ori > 0)
		{
			transform.Translate(0f, Time.deltaTime * speed, 0f);
			if (transform.localPosition.y > targetY)
			{
				// Snaps any overshoot back onto targetY.
				transform.Translate(0f, targetY - transform.localPosition.y, 0f);
				ori = 0;
				// cb is cleared before it is invoked, so a callback such as moveBack can install a
				// new one.
				Action action = cb;
				cb = null;
				if (action != null)
				{
					action();
				}
			}
		}
		if (ori < 0)
		{
			transform.Translate(0f, (0f - Time.deltaTime) * speed, 0f);
			if (transform.localPosition.y < targetY)
			{
				transform.Translate(0f, targetY - transform.localPosition.y, 0f);
				ori = 0;
				Action action2 = cb;
				cb = null;
				if (action2 != null)
				{
					action2();
				}
			}
		}
	}
}
