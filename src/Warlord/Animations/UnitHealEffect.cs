/*
 * Shows healing on a list of cells one by one. A StageManager coroutine waits 1.2 s, then waits
 * 0.8 s per cell. If a unit stands on the cell, it refreshes the unit's energy label and plays an
 * energy effect and sound.
 */
using System.Collections;
using System.Collections.Generic;
using Warlord.Extensions;
using Warlord.Stage;
using UnityEngine;
using Warlord.Cells;
using Warlord.Units;
using Object = UnityEngine.Object;

namespace Warlord.Animations
{
    public class UnitHealEffect
    {

        public void KickOff(List<Cell> cells)
        {
            StageManager.Instance.StartCoroutine(EnergyEffect(cells));
        }

        private IEnumerator EnergyEffect(List<Cell> cells)
        {
            yield return new WaitForSeconds(1.2f);

            foreach (Cell cell in cells)
            {
                // The wait comes before the empty-cell check, so empty cells still take their 0.8
                // s. With three cells, the effects land at 2.0, 2.8 and 3.6 s.
                yield return new WaitForSeconds(0.8f);
                Unit unit = cell.GetUnit();
                if (unit == null)
                {
                    continue;
                }
                CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(unit.transform, unit.GetEnergy());
                GameObject energyEffect = Object.Instantiate(StageManager.Instance.AssetsParticles.EnergyIncrease, cell.transform);
                energyEffect.transform.localPosition = new Vector3(0, 5, 0);
                energyEffect.ScaleParticleSystemsInChildren(10f, 0.8f);
                energyEffect.SetActive(true);
                CallbackManager.Instance.PlaySound("EnergyIncrease", cell.transform);
            }
        }
    }
}
