/*
 * A tenant-scoped, fully audited supplier record. Its constructor validates the name and limits
 * field lengths, while the public parameterless constructor and the public setters allow any
 * values.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Suppliers;

public class Supplier : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    //供应商名
    public virtual string Name { get; set; }
    //供应商简称
    public virtual string Alias { get; set; }
    //市
    public virtual string City { get; set; }
    //地址
    public virtual string Address { get; set; }
    //联系电话
    public virtual string Contact { get; set; }
    //邮箱
    public virtual string Email { get; set; }
    //是否国外
    public virtual bool IsAbroad { get; set; }
    //备注
    public virtual string Description { get; set; }

    /// <summary>
    /// This constructor skips every check below and leaves all fields at their defaults.
    /// </summary>
    public Supplier()
    {
    }

    public Supplier(Guid id, string name, string alias, string city, string address, string contact, string email,bool isAbroad, string description)
    {
        Id = id;
        // Name may not be null but may be empty. The length checks that follow allow null values
        // and reject only text longer than the given limit, such as a 256-character name.
        Check.NotNull(name, nameof(name));
        Check.Length(name, nameof(name), 255);
        Check.Length(alias, nameof(alias), 255);
        Check.Length(city, nameof(city), 1024);
        Check.Length(address, nameof(address), 1024);
        Check.Length(contact, nameof(contact), 125);
        Check.Length(email, nameof(email), 125);

        Name = name;
        Alias = alias;
        City = city;
        Address = address;
        Contact = contact;
        Email = email;
        IsAbroad = isAbroad;
        // Description and IsAbroad have no checks.
        Description = description;
    }

}
