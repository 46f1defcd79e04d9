/*
 * Holds the registered companies, looks them up by byte id, and tracks which one is current.
 * Companies come in through Register, either directly or while Read restores them, and leave
 * through Unregister, which also clears the current company if it was the one removed. Per-frame
 * updates reach the companies only after Start has been called. Each update also pushes the
 * current company's colour to a global shader property and can draw a debug summary. Write and
 * Read use the same field order, so saved state reads back as it was written.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using QuateRel.Tracks.Rails;

namespace QuateRel
{
    public class CompanyManager : Manager<CompanyManager>, IStateSerializable
    {
        /// <summary>
        /// Ids start at 1 because this field is incremented before it is returned, which leaves 0
        /// free as the "no current company" marker in Write and Read.
        /// </summary>
        private byte _lastId;
        private bool _started;
        /// <summary>
        /// Register and Unregister keep the list and the dictionary in step. Updates and saving
        /// loop over the list, and Get uses the dictionary.
        /// </summary>
        private readonly UniqueList<Company> _companies = new UniqueList<Company>();
        private readonly Dictionary<byte, Company> _idToCompany = new Dictionary<byte, Company>();
        public static readonly int CompanyColorShaderPropertyId = Shader.PropertyToID("_CompanyColor");

        public Company CurrentCompany { get; private set; }

        public byte GenerateId()
        {
            CompanyManager companyManager = this;
            companyManager._lastId += 1;
            return _lastId;
        }

        public Company Get(byte id)
        {
            // An unknown id makes the dictionary indexer throw KeyNotFoundException; it does not
            // return null.
            return _idToCompany[id];
        }

        public ImmutableUniqueList<Company> GetAll()
        {
            return _companies.ToImmutableUniqueList();
        }

        public void Read(StateBinaryReader reader)
        {
            _lastId = reader.ReadByte();
            int num = reader.ReadInt();
            for (int i = 0; i < num; i++)
            {
                Register(new Company(reader));
            }
            // A stored 0 means no company was current. Any other id must belong to a company that
            // the loop above has already registered.
            byte b = reader.ReadByte();
            if (b != 0)
            {
                CurrentCompany = Get(b);
            }
        }
        public void Register(Company company)
        {
            // Null, or a company already in the list, is rejected here. A different company with a
            // duplicate Id gets past this check, but then the dictionary Add throws.
            if (company == null || !_companies.Add(company))
            {
                throw new InvalidOperationException("Can't register company.");
            }
            _idToCompany.Add(company.Id, company);
        }
        public void SetCurrentCompany(Company company)
        {
            if (company == null)
            {
                throw new InvalidOperationException("Current company can't be null.");
            }
            CurrentCompany = company;
        }
        public void Start()
        {
            // Start may be called only once; a second call throws. Until the first call, OnUpdate
            // and OnLateUpdate do nothing.
            if (_started)
            {
                throw new InvalidOperationException();
            }
            _started = true;
        }
        public void Unregister(Company company)
        {
            if (company == null || !_companies.QuickRemove(company))
            {
                throw new InvalidOperationException("Can't unregister company.");
            }
            _idToCompany.Remove(company.Id);
            if (CurrentCompany == company)
            {
                CurrentCompany = null;
            }
        }
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteByte(_lastId);
            writer.WriteInt(_companies.Count);
            for (int i = 0; i < _companies.Count; i++)
            {
                _companies[i].Write(writer);
            }
            // Writing 0 for "none" depends on generated ids starting at 1.
            writer.WriteByte((CurrentCompany == null) ? ((byte)0) : CurrentCompany.Id);
        }
        protected override void OnLateUpdate()
        {
            if (!_started)
            {
                return;
            }
            for (int i = 0; i < _companies.Count; i++)
            {
                _companies[i].OnLateUpdate();
            }
        }
        protected override void OnUpdate()
        {
            if (!_started)
            {
                return;
            }
            if (CurrentCompany != null)
            {
                // This is set every frame, so shaders reading the company colour follow the
                // current company as soon as it changes.
                Shader.SetGlobalColor(CompanyColorShaderPropertyId, CurrentCompany.Color);
            }
            for (int i = 0; i < _companies.Count; i++)
            {
                _companies[i].OnUpdate();
            }
            if (DebugSettings.CurrentCompany && CurrentCompany != null)
            {
                // The debug panel counts cars and trains among the current company's track units
                // when it is drawn, and shows them next to its building total.
                GUIHelper.Draw(delegate
                {
                    ImmutableUniqueList<Building> all = LazyManager<BuildingManager>.Current.GetAll(CurrentCompany);
                    ImmutableUniqueList<TrackUnit> all2 = LazyManager<TrackUnitManager>.Current.GetAll(CurrentCompany);
                    int num = 0;
                    int num2 = 0;
                    for (int i = 0; i < all2.Count; i++)
                    {
                        TrackUnit val = all2[i];
                        if (val is Car)
                        {
                            num++;
                        }
                        if (val is Train)
                        {
                            num2++;
                        }
                    }
                    GUILayout.Space(50f);
                    GUILayout.TextArea(string.Format("Id: {0}\nName: {1}\nBuildings: {2}\nCars: {3}\nTrains: {4}", new object[5]
                    {
                (int)CurrentCompany.Id,
                CurrentCompany.Name,
                all.Count,
                num,
                num2
                    }));
                });
            }
        }
    }
}
