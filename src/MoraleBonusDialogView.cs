/*
 * Dialog view that parents itself under the "Panel" object at a configured depth and holds
 * NetLoading's awards-dialog flag while enabled.
 */
using UnityEngine;

public class MoraleBonusDialogView : BaseUIView
{
	public MoraleBonusDialogView()
	{
	}
	private void Awake()
	{
		base.Awake();
		base.transform.parent = ObjectManage.GetBaseObject("Panel").transform;
		// Depth is the negated dicConfigZStart entry for this view's configViewType.
		base.transform.localPosition = new Vector3(0f, 0f, -1 * BaseUIView.dicConfigZStart[this.configViewType]);
		base.transform.localScale = Vector3.one;
	}
	private void Start()
	{
	}
	private void Update()
	{
	}
	private void OnEnable()
	{
		NetLoading.needShowAwardsDialog = true;
	}
	private void OnDisable()
	{
		NetLoading.needShowAwardsDialog = false;
	}
	public void SetDemoLabel(string s)
	{
		Debug.Log(s);
	}
	public void Show()
	{
		// Activating triggers OnEnable, which raises needShowAwardsDialog.
		base.gameObject.SetActive(true);
	}
}
