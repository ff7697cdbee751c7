/*
 * Connects VersionManager's update callbacks to handlers that log progress and drive the update
 * UI. Those handlers move the boot state machine to login when checking fails or when the
 * resources finish.
 */
using System;
using UnityEngine;


public class CheckUpdateModule {
	public CheckUpdateModule() {

	}
	private static CheckUpdateModule _instance = null;
	public static CheckUpdateModule Instance {
		get {
			if(_instance == null) {
				_instance = new CheckUpdateModule();
			}
			return _instance;
		}
	}

	public void Init() {
		VersionManager.Instance.Init ();

		VersionManager.Instance.UpdateCheckVersion = new VersionManager.UpdateFileSchedule (UpdateCheckVersion);	
		VersionManager.Instance.UpdateVersion = new VersionManager.UpdateFileSchedule (UpdateVersion);	
		VersionManager.Instance.UpdateRes = new VersionManager.UpdateFileSchedule (UpdateResource);
		VersionManager.Instance.UpdateCheckVerisonFail = new VersionManager.UpdateFileSchedule(UpdateCheckVersionFail);
		
		VersionManager.Instance.UpdateResProgress = new VersionManager.UpdateFileSchedule (UpdateResProgress);
		VersionManager.Instance.UpdateResDone = new VersionManager.UpdateFileSchedule (UpdateResDone);

	}

	public void UpdateCheckVersion(System.Object isCheck) {
		Debug.Log ("下载资源版本更新文件");
	}

	public void UpdateVersion(System.Object isUpdate) {
		Debug.Log ("当前版本需要更新");
	}

	public void UpdateResource(System.Object res) {
		Debug.Log ("更新资源");
	}

	public void UpdateCheckVersionFail(System.Object result) {
		Debug.LogError("更新检测失败");
		// A failed check does not block play; it goes on to login.
		Boot.Instance.stateMachine.ChangeState(LoginState.StateName);
	}

	public void UpdateResProgress(System.Object progress) {
		Debug.Log ("更新进度");
		// The argument must be a boxed float, normally from 0 to 1, or the unboxing cast throws.
		// The cast truncates, so 0.375 becomes 37.
		int temp = (int)((float)progress * 100);
		UISystem.Instance.checkUpdateUIMgr.UpdateResProgress(1, 1, temp);
	}

	public void UpdateResDone(System.Object isDone) {
		Debug.Log ("更新完成，进入游戏");
		UISystem.Instance.checkUpdateUIMgr.UpdateResProgress("更新完成，等待进入游戏");
		// Must be a boxed bool. Login is entered only when it is true, while the UI text is set
		// either way.
		bool result = (bool)isDone;

		if (result) { 
			Boot.Instance.stateMachine.ChangeState(LoginState.StateName);
		}
	}
}
