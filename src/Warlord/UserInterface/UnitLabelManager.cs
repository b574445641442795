/*
 * Keeps one UI label per tracked transform in four dictionaries: energy, damage, transport and
 * capture. Each label is cloned from its prefab as a child of this object. Energy labels exist
 * only while energy/10 floors to 1–9. Transport and capture labels are created on first request
 * and removed on request, and damage labels are all rebuilt on each SetDamageLabels call. The
 * dictionaries are created in Awake, so no call may come before it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using System.Linq;
using Warlord.Units;

namespace Warlord.UserInterface
{
    public class UnitLabelManager : MonoBehaviour
    {
        public UnitLabel UnitEnergyLabelPrefab;
        public UnitLabel UnitDamageLabelPrefab;
        public TransportationLabel TransportationLabelPrefab;
        public CaptureLabel CaptureLabelPrefab;
        private Dictionary<Transform, UnitLabel> unitEnergyLabels;
        private Dictionary<Transform, UnitLabel> unitDamageLabels;
        private Dictionary<Transform, TransportationLabel> unitTransportationLabels;
        private Dictionary<Transform, CaptureLabel> captureLabels;

        void Awake()
        {
            this.unitEnergyLabels = new Dictionary<Transform, UnitLabel>();
            this.unitDamageLabels = new Dictionary<Transform, UnitLabel>();
            this.unitTransportationLabels = new Dictionary<Transform, TransportationLabel>();
            this.captureLabels = new Dictionary<Transform, CaptureLabel>();
        }

        public void CreateOrDestroyOrUpdateEnergyLabel(Transform transformToTrack, float energy)
        {
            // For example, energy 75 shows "7", while 100 (10) and 5 (0) show no label. A negative
            // value such as -1 floors to -1 and removes the label.
            int displayInt = Mathf.FloorToInt(energy / 10);
            if (this.unitEnergyLabels.ContainsKey(transformToTrack))
            {
                if (displayInt > 0 && displayInt < 10)
                {
                    this.unitEnergyLabels[transformToTrack].UpdateText(displayInt.ToString());
                    this.unitEnergyLabels[transformToTrack].SetColor(Color.white);
                }
                else
                {
                    // The label is destroyed at once and its entry removed, so the next valid
                    // energy for this transform creates a new label.
                    DestroyImmediate(this.unitEnergyLabels[transformToTrack].gameObject);
                    this.unitEnergyLabels.Remove(transformToTrack);
                }
            }
            else
            {
                if (displayInt > 0 && displayInt < 10)
                {
                    this.unitEnergyLabels.Add(transformToTrack, UnitLabel.Create(this.transform, this.UnitEnergyLabelPrefab, transformToTrack, displayInt.ToString(), Vector3.zero, Color.white));
                }
            }
        }

        public void CreateOrDestroyTransportLabel(Transform transformToTrack, Sprite unitIcon, Unit unit)
        {
            // An existing transport label is removed only for a null unit. A non-null unit leaves
            // it as it is, and its text is not refreshed.
            if (this.unitTransportationLabels.ContainsKey(transformToTrack))
            {
                if (unit == null)
                {
                    DestroyImmediate(this.unitTransportationLabels[transformToTrack].gameObject);
                    this.unitTransportationLabels.Remove(transformToTrack);
                }
            }
            else
            {
                // Here the unit must be non-null. The energy of -1 floors to -1, which removes the
                // carried unit's own energy label while it rides in the transport.
                CallbackManager.Instance.CreateOrDestroyOrUpdateEnergyLabel(unit.transform, -1);

                // For example, energy 42 shows "4".
                int displayInt = Mathf.FloorToInt(unit.GetEnergy() / 10);
                this.unitTransportationLabels.Add(transformToTrack, TransportationLabel.Create(this.transform, this.TransportationLabelPrefab, transformToTrack, displayInt.ToString(), unitIcon));
            }
        }

        public void CreateOrDestroyCaptureLabel(Transform transformToTrack, float captureResistanceFrom, float captureResistanceTo)
        {
            // Ceiling rounds up, so resistance 75 shows 8. The target is clamped at 0: for example
            // -15 gives ceil(-1.5) = -1, which becomes 0.
            int intFrom = (int)System.Math.Ceiling(captureResistanceFrom / 10);
            int intTo = Mathf.Max(0, (int)System.Math.Ceiling(captureResistanceTo / 10));

            if (!this.captureLabels.ContainsKey(transformToTrack))
            {
                this.captureLabels.Add(transformToTrack, CaptureLabel.Create(this.transform, this.CaptureLabelPrefab, transformToTrack));
            }

            // The remove callback is handed over so the label itself can trigger its removal once
            // it is done.
            this.captureLabels[transformToTrack].UpdateLabel(intFrom, intTo, RemoveCaptureLabelAction);
        }

        /// <summary>
        /// An unknown transform is ignored, so a second call for the same transform does nothing.
        /// </summary>
        private void RemoveCaptureLabelAction(Transform transformToTrack)
        {
            if (this.captureLabels.ContainsKey(transformToTrack))
            {
                DestroyImmediate(this.captureLabels[transformToTrack].gameObject);
                this.captureLabels.Remove(transformToTrack);
            }
        }

        public void SetDamageLabels(Dictionary<Transform, int> damageByTransformToTrack)
        {
            // The game objects are collected before the clear so every old label can still be
            // reached. Destroy is deferred to the end of the frame, unlike the DestroyImmediate
            // used for the other labels.
            List<GameObject> toBeDestroyedLabels = this.unitDamageLabels.Values.Select(l => l.gameObject).ToList();
            this.unitDamageLabels.Clear();
            foreach (GameObject label in toBeDestroyedLabels)
            {
                GameObject.Destroy(label);
            }
            foreach (var item in damageByTransformToTrack)
            {
                // For example, damage 35 gives the text "- 3.5".
                string labelText = "- " + (item.Value / 10f).ToString();
                // The offset is 8 along the camera's forward direction plus 8 up. It is fixed when
                // the label is made, so later camera moves do not change it.
                this.unitDamageLabels.Add(item.Key, UnitLabel.Create(transform, this.UnitDamageLabelPrefab, item.Key, labelText, (Camera.main.transform.forward.normalized) * 8 + (Vector3.up * 8), Color.white));
            }
        }

    }
}
