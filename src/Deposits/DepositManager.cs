/*
 * Keeps all live deposits, indexed by id, together with the deposit recipes from the asset library
 * and the material shared by deposit selections. Deposits add and remove themselves through
 * Register and Unregister. Ids come from a counter that is saved ahead of the deposits, so ids
 * issued after a load continue past the saved ones. Each update sets the selection opacity from
 * white mode or the Christmas setting and drives every deposit's OnUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Game;
using QuateRel.Serialization;
using QuateRel.Xmas;

namespace QuateRel.Deposits;

public class DepositManager : Manager<DepositManager>, IStateSerializable
{
    private static readonly int _opacityOverridePropertyId = Shader.PropertyToID("_OpacityOverride");
    private readonly List<DepositRecipe> _depositRecipes = new List<DepositRecipe>();
    private readonly List<Deposit> _deposits = new List<Deposit>();
    private readonly Dictionary<int, Deposit> _idToDeposit = new Dictionary<int, Deposit>();
    private int _lastId;

    public Material SelectionMaterial { get; private set; }

    /// <summary>
    /// Linear scan that returns the first deposit whose horizontal radius covers the point, or
    /// null; where deposits overlap, registration order decides.
    /// </summary>
    public Deposit Find(Vector3 position)
    {
        foreach (Deposit deposit in _deposits)
        {
            if (deposit.CloseEnough(position))
                return deposit;
        }

        return null;
    }

    public Deposit Find(Xyz xyz)
    {
        // Shifts to the block's X/Z center before the test.
        return Find((Vector3) xyz + new Vector3(0.5f, 0.0f, 0.5f));
    }

    public Deposit FindById(int id)
    {
        // The indexer throws KeyNotFoundException for an unknown id rather than returning null.
        return _idToDeposit[id];
    }

    public int GenerateId()
    {
        // Pre-increment, so the first id is 1, which meets Register's rule that ids be positive.
        return ++_lastId;
    }

    public ImmutableList<Deposit> GetAll()
    {
        return _deposits.ToImmutableList();
    }

    public ImmutableList<DepositRecipe> GetAllRecipes()
    {
        return _depositRecipes.ToImmutableList();
    }

    public void Read(StateBinaryReader reader)
    {
        _lastId = reader.ReadInt();
        // Each Deposit(reader) constructor registers itself, so the new instance needs no storing
        // here.
        int count = reader.ReadInt();
        for (int index = 0; index < count; ++index)
            new Deposit(reader);
    }

    public void Register(Deposit deposit)
    {
        if (deposit == null)
            throw new ArgumentException("Can't register deposit", nameof(deposit));
        if (deposit.Id <= 0)
            throw new ArgumentException("Can't register deposit", "Id");
        // Dictionary.Add throws on a duplicate id before the list is touched.
        _idToDeposit.Add(deposit.Id, deposit);
        _deposits.Add(deposit);
    }

    public void Unregister(Deposit deposit)
    {
        if (deposit == null)
            throw new ArgumentException("Can't unregister deposit", nameof(deposit));
        if (deposit.Id <= 0)
            throw new ArgumentException("Can't unregister deposit", "Id");
        // Refuses to remove an entry under this id that belongs to a different deposit; an id
        // missing from the map passes, and only the list removal is tried.
        if (_idToDeposit.TryGetValue(deposit.Id, out Deposit registered) && registered != deposit)
            throw new ArgumentException("Can't unregister deposit", "Id");
        _idToDeposit.Remove(deposit.Id);
        _deposits.Remove(deposit);
    }

    public void Write(StateBinaryWriter writer)
    {
        writer.WriteInt(_lastId);
        writer.WriteInt(_deposits.Count);
        foreach (Deposit deposit in _deposits)
            deposit.Write(writer);
    }

    protected override void OnDeinitialize()
    {
        UnityEngine.Object.Destroy(SelectionMaterial);
    }

    protected override void OnInitialize()
    {
        _depositRecipes.AddRange(Manager<AssetLibrary>.Current.GetAll<DepositRecipe>());
        SelectionMaterial = new Material(R.Materials.OreSelectionMaterial);
    }

    protected override void OnUpdate()
    {
        float amount = LazyManager<WhiteMode>.Current.GetAmount();
        bool flag = Manager<XmasManager>.Current.ItsTime && Manager<Settings>.Current.Xmas.Value;
        // Iterates backwards because a deposit's OnUpdate can remove it from _deposits; a failure
        // in one deposit is logged and the rest still update.
        for (int index = _deposits.Count - 1; index >= 0; --index)
        {
            try
            {
                Deposit deposit = _deposits[index];
                // Opacity is forced to 1 while the Christmas setting applies and otherwise follows
                // white mode's amount.
                SelectionMaterial.SetFloat(_opacityOverridePropertyId, flag ? 1f : amount);
                deposit.Selection.Visible = amount > 0 | flag;
                deposit.OnUpdate();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}
