/*
 * Holds a risk rank's range: optional minimum and maximum values, each with its own symbol string,
 * all stored as given with no check on order or symbol content.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.RiskRanks;

public class RiskRankScope : Entity<Guid>
{
    private RiskRankScope()
    { }

    public RiskRankScope(Guid id, decimal? minValue, string minSymbol, decimal? maxValue, string maxSymbol) : base(id)
    {
        MinValue = minValue;
        MinSymbol = minSymbol;
        MaxValue = maxValue;
        MaxSymbol = maxSymbol;
    }

    /// <summary>
    /// Replaces all four fields at once. Passing null for a value clears that bound.
    /// </summary>
    public virtual RiskRankScope Update(decimal? minValue, string minSymbol, decimal? maxValue, string maxSymbol)
    {
        MinValue = minValue;
        MinSymbol = minSymbol;
        MaxValue = maxValue;
        MaxSymbol = maxSymbol;
        return this;
    }

    public virtual decimal? MinValue { get; private set; }
    public virtual string MinSymbol { get; private set; }

    public virtual decimal? MaxValue { get; private set; }
    public virtual string MaxSymbol { get; private set; }

}
