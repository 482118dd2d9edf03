/*
 * Walks a transform hierarchy depth first and gives each SpriteRenderer on it the sorting layer
 * and order passed to SetLayerForShowGO, which keeps them in fields so the recursion can read
 * them.
 */
using UnityEngine;

namespace Assets.Play.Scripts
{
	public class FunctionSorder{

		private int order;
		private string nameLayout;
		
		public void SetLayerForShowGO(Transform _tranSet, string _nameLayout, int _order)
		{
			this.nameLayout = _nameLayout;
			this.order = _order;
			this.StartSettingLayout(_tranSet);
		}
		
		private void StartSettingLayout(Transform _tranSet)
		{
			// A childless node, including a childless root, still has its own renderer set before
			// returning.
			if (_tranSet.childCount == 0)
			{
				SpriteRenderer _sr = _tranSet.gameObject.GetComponent<SpriteRenderer>();
				if (_sr != null)
				{
					_sr.sortingLayerName = nameLayout;
					_sr.sortingOrder = order;
				}
				return;
			}
			
			SpriteRenderer _st =   null ;
			for (int i = 0; i < _tranSet.childCount; i++)
			{
				_st = _tranSet.GetComponent<SpriteRenderer>();
				if (_st != null)
				{
					_st.sortingLayerName = nameLayout;
					_st.sortingOrder = order;
				}
				this.StartSettingLayout(_tranSet.GetChild(i));
			}
		}
	}
}
