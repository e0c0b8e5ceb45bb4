/*
 * A named set of leverage tiers that is refreshed in place from another instance while keeping its
 * own id. After each refresh it raises Updated so subscribers can react.
 */
using System; 
using System.Collections.Generic;
using System.Linq; 
using Core.Tools.Extensions; 
using Mobile.Domain.Instrumentation; 
 
namespace Mobile.Domain.Symbols 
{ 
  public class DynamicLeverage : IDynamicLeverage, IDomainObjectWithId 
  { 
    public DynamicLeverage(long id, string name, string description) 
    { 
      Id = id; 
      Name = name; 
      Description = description; 
      Tiers = new List<DynamicLeverageTier>(); 
    } 
 
    public event Action Updated; 
 
    public long Id { get; } 
 
    public string Name { get; private set; } 
 
    public string Description { get; private set; } 
 
    public IList<DynamicLeverageTier> Tiers { get; private set; } 
 
    public void UpdateFrom(IDynamicLeverage other) 
    { 
      Name = other.Name; 
      Description = other.Description; 
      // The tiers are cloned into a new list, so this instance does not share them with the
      // source.
      Tiers = other.Tiers.Select(t => t.Clone()).ToList(); 
 
      Updated.Raise(); 
    } 
  } 
} 
