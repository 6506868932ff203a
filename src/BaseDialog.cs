/*
 * Base popup dialog that opens at full size or with a grow-and-settle scale tween, tracks an open
 * flag, and closes in one of two ways: destroying the object, or shrinking it and then
 * deactivating it. Both close paths call the subclass's BeforeClose first and clear the flag
 * before anything else happens.
 */
using UnityEngine;

//弹出框基类
public abstract class BaseDialog:BaseType
{
	//小对话框是否打开
	protected bool isOpen = false;
	//小对话框是否显示结束
	protected bool isAfterShow = false;
	
	//评价某些对话框是否增加摄像机到达100时自动折回的代码逻辑
	protected bool isChangeCameraMode = true;

	protected override void myawake()
	{
		base.myawake();
		isOpen = false;
	}
	
	//正常打开
	public void openNormal()
	{
		transform.localScale = Vector3.one;
		AfterOpen();
	}
	
	//放大打开
	public void openScale()
	{
		//暂定0.18s
		float time = 0.18f;
		
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		// With time 0.18, the dialog grows from 0.5 to 1.15 over 0.126 s, then the finish callback
		// settles it to 1 over 0.054 s.
		TweenScale tw0 = TweenScale.Begin(this.gameObject, time * 0.7f, Vector3.one * 1.15f);

		tw0.SetOnFinished(() =>
		{
			TweenScale tw1 = TweenScale.Begin(this.gameObject, time * 0.3f, Vector3.one);
		});
		
		// The flag is set at once, while the tween is still running.
		AfterOpen();
	}
	
	//打开后的回调
	public void AfterOpen()
	{
		isOpen = true;
	}
	
	//正常关闭
	public void closeNormal()
	{
		BeforeClose();
		isOpen = false;
		//销毁对话框物体
		Destroy(this.gameObject);
		CommonClose();
	}
	
	//小对话框放大关闭
	public virtual void closeScale(float time)
	{
		BeforeClose();
		isOpen = false;
		TweenScale tw1 = TweenScale.Begin(this.gameObject, time * 0.7f, Vector3.zero);
		//关闭动画结束后，隐藏对话框
		tw1.SetOnFinished(() =>
		                  {
			gameObject.SetActiveRecursively(false);
		});
		// Runs right away, before the shrink tween ends; the object is only deactivated, not
		// destroyed.
		AfterClose();
	}
	
	//关闭前的回调
	protected abstract void BeforeClose();
	//关闭后的回调
	protected abstract void AfterClose();
	
	
	//通用的关闭函数
	private void CommonClose()
	{
	}
	
	//小对话框是否显示
	public bool IsOpen()
	{
		return isOpen;
	}
}
