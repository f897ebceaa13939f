/*
 * Wraps a Transform as a UI element. The Get helpers look up children by path and return null when
 * the child is missing. Show and Hide set the object's active state and then call their hooks.
 * Update passes the elapsed milliseconds to DoUpdate.
 */
using System;
using UnityEngine;

/// <summary>
/// Ui构件
/// </summary>
public abstract class UiComponent : IDisposable {
	protected Transform Trans;
	private DateTime _starTime;

	protected UiComponent(Transform trans) {
		Trans = trans;
		_starTime = DateTime.Now;
	}

	public virtual void Dispose() {
	}

	protected Transform GetChild(string path) {
		return Trans.FindChild(path);
	}

	protected T GetElement<T>(string path) where T : Component {
		var c = GetChild(path);
		if (c == null) return null;
		return c.GetComponent<T>();
	}

	protected Transform GetChild(Transform parent, string path) {
		return parent.FindChild(path);
	}

	protected T GetElement<T>(Transform parent, string path) where T : Component {
		var c = GetChild(parent, path);
		if (c == null) return null;
		return c.GetComponent<T>();
	}

	protected virtual void OnShow() {
	}

	protected virtual void OnHide() {
	}

	public void Show() {
		Trans.gameObject.SetActive(true);
		OnShow();
	}

	public void Hide() {
		if (Trans) {
			Trans.gameObject.SetActive(false);
		}
		OnHide();
	}

	/// <summary>
	/// The clock resets only while active, so the first update after Show also counts the time
	/// spent hidden.
	/// </summary>
	public void Update() {
		if (Trans.gameObject.activeSelf) {
			DoUpdate(DateTime.Now.Subtract(_starTime).TotalMilliseconds);
			_starTime = DateTime.Now;
		}
	}

	protected virtual void DoUpdate(double deltaTime) {
	}
}
