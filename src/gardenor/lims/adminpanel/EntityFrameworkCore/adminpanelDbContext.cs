/*
 * The module's EF Core context. It exposes one DbSet per entity and adds the relationships and
 * owned types that conventions do not give. The services query these sets directly, the
 * named-entity base included.
 */
using Microsoft.EntityFrameworkCore;

namespace gardenor.lims.adminpanel.EntityFrameworkCore;

/// <summary>The module's storage: SQLite, connection string "Default", created at start.</summary>
public class adminpanelDbContext : DbContext
{
    /// <summary>
    /// Options such as the provider and connection come from configuration outside this class.
    /// </summary>
    public adminpanelDbContext(DbContextOptions<adminpanelDbContext> options) : base(options)
    {
    }

    /// <summary>
    /// Each set is read-only and returns Set&lt;T&gt;() on every access, so there is nothing to
    /// assign.
    /// </summary>
    public DbSet<Country.Country> Countries => Set<Country.Country>();
    public DbSet<State.State> States => Set<State.State>();
    public DbSet<City.City> Cities => Set<City.City>();
    public DbSet<Region.Region> Regions => Set<Region.Region>();
    public DbSet<Currency.Currency> Currencies => Set<Currency.Currency>();
    public DbSet<IdentityType.IdentityType> IdentityTypes => Set<IdentityType.IdentityType>();
    public DbSet<Nationality.Nationality> Nationalities => Set<Nationality.Nationality>();
    public DbSet<Title.Title> Titles => Set<Title.Title>();
    public DbSet<Tag.Tag> Tags => Set<Tag.Tag>();
    public DbSet<Specialty.Specialty> Specialties => Set<Specialty.Specialty>();
    public DbSet<ProviderCategory.ProviderCategory> ProviderCategories => Set<ProviderCategory.ProviderCategory>();
    public DbSet<PatientLocation.PatientLocation> PatientLocations => Set<PatientLocation.PatientLocation>();
    public DbSet<RefundReason.RefundReason> RefundReasons => Set<RefundReason.RefundReason>();
    public DbSet<ReferringFacility.ReferringFacility> ReferringFacilities => Set<ReferringFacility.ReferringFacility>();
    public DbSet<Organization.Organization> Organizations => Set<Organization.Organization>();
    public DbSet<AdditionalInfoType.AdditionalInfoType> AdditionalInfoTypes => Set<AdditionalInfoType.AdditionalInfoType>();
    public DbSet<AdditionalInfo.AdditionalInfo> AdditionalInfos => Set<AdditionalInfo.AdditionalInfo>();
    public DbSet<Announcement.Announcement> Announcements => Set<Announcement.Announcement>();
    public DbSet<Service.Service> Services => Set<Service.Service>();
    public DbSet<MainPriceList.MainPriceList> MainPriceLists => Set<MainPriceList.MainPriceList>();
    public DbSet<MainPriceListService.MainPriceListService> MainPriceListServices => Set<MainPriceListService.MainPriceListService>();
    public DbSet<CoveragePlan.CoveragePlan> CoveragePlans => Set<CoveragePlan.CoveragePlan>();
    public DbSet<CoveragePlanService.CoveragePlanService> CoveragePlanServices => Set<CoveragePlanService.CoveragePlanService>();
    /// <summary>
    /// The change log rows behind the services' GetLogsAsync methods.
    /// </summary>
    public DbSet<Common.ChangeLog> ChangeLogs => Set<Common.ChangeLog>();
    public DbSet<InsuranceProvider.InsuranceProvider> InsuranceProviders => Set<InsuranceProvider.InsuranceProvider>();
    public DbSet<Branch.Branch> Branches => Set<Branch.Branch>();
    /// <summary>
    /// Branches have two more sets, for HIS locations and testing units, configured below.
    /// </summary>
    public DbSet<Branch.BranchHISLocation> BranchHISLocations => Set<Branch.BranchHISLocation>();
    public DbSet<Branch.BranchTestingUnit> BranchTestingUnits => Set<Branch.BranchTestingUnit>();
    public DbSet<PritavikUser.PritavikUser> PritavikUsers => Set<PritavikUser.PritavikUser>();
    public DbSet<Doctor.Doctor> Doctors => Set<Doctor.Doctor>();
    public DbSet<Patient.Patient> Patients => Set<Patient.Patient>();
    public DbSet<Settings.SettingGroup> SettingGroups => Set<Settings.SettingGroup>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        // Together with the next two lines, links State to Country, City to State and Region to
        // City by foreign key, with no navigation properties on either side.
        modelBuilder.Entity<State.State>().HasOne<Country.Country>().WithMany().HasForeignKey(x => x.CountryId);
        modelBuilder.Entity<City.City>().HasOne<State.State>().WithMany().HasForeignKey(x => x.StateId);
        modelBuilder.Entity<Region.Region>().HasOne<City.City>().WithMany().HasForeignKey(x => x.CityId);
        // Flags is an owned type, so its fields are stored with the Service row rather than in a
        // table of their own; the same applies to main price list services.
        modelBuilder.Entity<Service.Service>().OwnsOne(x => x.Flags);
        modelBuilder.Entity<MainPriceListService.MainPriceListService>().OwnsOne(x => x.Flags);
        // Setting groups are keyed by Name, so two groups cannot share a name.
        modelBuilder.Entity<Settings.SettingGroup>().HasKey(x => x.Name);
        // Each testing unit stores its Users inside its own row as a JSON column.
        modelBuilder.Entity<Branch.BranchTestingUnit>().OwnsMany(x => x.Users, users => users.ToJson());
    }
}
