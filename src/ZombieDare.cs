/*
 * On its tenth hit this zombie explodes. It shows its explosion object and calls BeExplosion on
 * each helper within one row and one column of its own cell. For each of those helpers it shows a
 * pooled effect 0.2 s later, then calls BulletFinal. Helpers are read from the first child of the
 * object tagged "_Dynamic".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieDare : GeneralZombie,IlifeZombie
{
	public GameObject effectExplosion;
	protected IList<GameObject> body;

	private PoolEffectManager poolEffectManager;



	void Awake () {
		speed = ConstanGame.VELOCITY_NOMAL;
	}

	public void SetLife (int lifeDie)
	{
		lock( syncObj )
		{
			while( lifeDie>0 )
			{
				lifeDie --;
				lifeCurrent ++;
				if( lifeCurrent == 10 )
				{
					effectExplosion.SetActive( true );
					// These bounds form a 3×3 block. For example, at row 2, col 5 it covers rows 1
					// to 3 and cols 4 to 6.
					int left = col -1;
					int right = col + 1;
					int up    = row - 1;
					int down    = row + 1;

					if( poolEffectManager == null )
					{
						poolEffectManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PoolEffectManager>();
					}

					GeneralHelp generalHelp = null ;
					int rowHelper ;
					int colHelper ;
					Transform tranHelper = GameObject.FindGameObjectWithTag("_Dynamic").transform.GetChild(0);
					Transform tranHelp ;
					// Walking backward keeps the remaining indices valid if a child is detached
					// while the loop runs.
					for ( int i = tranHelper.childCount - 1 ; i >=0  ; i-- )
					{
						tranHelp = tranHelper.GetChild(i);
						generalHelp = tranHelp.GetComponent<GeneralHelp>();
						rowHelper = generalHelp.GetRow();
						colHelper = generalHelp.GetCol();

						if( rowHelper >= up && rowHelper <= down && colHelper >= left && colHelper <= right)
						{
							
							generalHelp.BeExplosion();
	                        StartCoroutine(EnableEffect(tranHelp.position + new Vector3(0 , 0.7f , 0 )));

						}
					}

					BulletFinal();

				}
			}
		}
	}

    private IEnumerator EnableEffect(Vector3 position)
    {
        yield return new WaitForSeconds(0.2f);
        GameObject effect = poolEffectManager.GetEffect(TypeEffect.ExplosionHelperDare);
        effect.transform.position = position;
        effect.SetActive(true);
    }
}
