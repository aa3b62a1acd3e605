/*
 * Exercises insurance providers, their coverage plans, the services priced within those plans, and
 * the branches tied to the plans, all through a signed-in client from the shared fixture. Helpers
 * build parent records first: a provider needs its own provider category, and a plan needs a
 * provider and may list branch ids and a lock flag. Tests then check rendered pages for
 * preselected options and required fields, call the JSON endpoints for create, update, get and
 * list, and read values back to see what was stored. One test also writes an Excel sheet with
 * MiniExcel and posts it as a file upload.
 */
using System.Net;
using System.Text.Json;
using gardenor.lims.adminpanel.CoveragePlan;
using MiniExcelLibs;
using static gardenor.lims.adminpanel.Tests.AdminPanelFactory;

namespace gardenor.lims.adminpanel.Tests;

/// <summary>Insurance providers, their coverage plans and plan services, and the branches linked to the plans.</summary>
public class InsuranceAndBranchTests(AdminPanelFactory factory) : IClassFixture<AdminPanelFactory>
{
    /// <summary>
    /// A fixed form id passed as linkedRequirementsFormId; the tests only check that pages
    /// preselect it and that get returns it unchanged.
    /// </summary>
    private const string PreAuthorizationForm = "6f1c1f0e-8d5a-4c43-9a53-0a3f7d1e2b01";

    /// <summary>
    /// Creates a category named after the provider, so category names stay distinct across tests,
    /// then a provider in that category; form stays null for a provider with no linked requirements
    /// form.
    /// </summary>
    private static async Task<string> ProviderAsync(HttpClient client, string name, string form = null)
    {
        var category = Id(await CallOkAsync(client, "provider-category/create", new { input = new { name = name + " category" } }));
        return Id(await CallOkAsync(client, "insurance-provider/create", new { input = new { name, providerCategoryId = category, linkedRequirementsFormId = form } }));
    }

    /// <summary>
    /// Creates a plan under the provider; branchIds is params, so callers list branches after the
    /// lock flag or pass none and send an empty array.
    /// </summary>
    private static async Task<string> PlanAsync(HttpClient client, string provider, string name, bool locked = false, params string[] branchIds)
        => Id(await CallOkAsync(client, "coverage-plan/create", new { input = new { name, insuranceProviderId = provider, branchIds, lockSynchronization = locked } }));

    [Fact]
    public async Task Insurance_providers_list_create_with_category_form_and_additional_info_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        // An additional info type with insuranceProviderObligatoriness 1 and a regex accepting
        // values such as C-7; the create page must render its input with the type's id and a
        // required attribute.
        var contract = Id(await CallOkAsync(client, "additional-info-type/create", new { input = new { name = "Contract", validationRegex = "^C-\\d+$", insuranceProviderObligatoriness = 1 } }));
        var create = await client.GetStringAsync("/InsuranceProvider/Create");
        Assert.Matches($"data-type-id=\"{contract}\"[^>]*required=\"required\"", create);
        Assert.Contains("name=\"AddionalInfo\"", create);

        var category = Id(await CallOkAsync(client, "provider-category/create", new { input = new { name = "Private" } }));
        // The input is kept in a variable so the update below can reuse it through a with
        // expression that changes only the name.
        var input = new { name = "MedCare", providerCategoryId = category, linkedRequirementsFormId = PreAuthorizationForm, additionalInfo = new[] { new { additionalInfoTypeId = contract, additionalInfoValue = "C-7" } } };
        var medcare = Id(await CallOkAsync(client, "insurance-provider/create", new { input }));
        await ProviderAsync(client, "Allied");

        var edit = await client.GetStringAsync("/InsuranceProvider/Edit?Id=" + medcare);
        // The edit page must preselect the stored category and form and show the stored additional
        // info value.
        Assert.Contains($"<option selected=\"selected\" value=\"{category}\">Private</option>", edit);
        Assert.Contains($"<option selected=\"selected\" value=\"{PreAuthorizationForm}\">", edit);
        Assert.Contains("value=\"C-7\"", edit);
        await CallOkAsync(client, "insurance-provider/update", new { id = medcare, input = input with { name = "MedCare Plus" } });

        var provider = await CallOkAsync(client, "insurance-provider/get", new { id = medcare });
        // get returns the category's name and the form as a nested object, so the three values are
        // compared as one tuple.
        Assert.Equal(("MedCare Plus", "Private", PreAuthorizationForm), (provider.GetProperty("name").GetString(), provider.GetProperty("providerCategoryName").GetString(), provider.GetProperty("linkedRequirementsForm").GetProperty("id").GetString()));
        // The logs page records the edit under the new name.
        Assert.Contains("Edited: MedCare Plus", await client.GetStringAsync($"/InsuranceProvider/Logs?Id={medcare}&Name=MedCare"));
        // A page size of 50 leaves room for providers from other tests; only the presence of the
        // second provider is checked.
        Assert.Contains("Allied", Names(await CallOkAsync(client, "insurance-provider/get-list", new { input = new { maxResultCount = 50 } })));
    }

    [Fact]
    public async Task Coverage_plans_list_per_provider_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var provider = await ProviderAsync(client, "Planner", PreAuthorizationForm);
        var other = await ProviderAsync(client, "Other");
        var branch = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "Plan branch" } }));
        var currency = Id(await CallOkAsync(client, "currency/create", new { input = new { name = "Dollar", code = "USD", exchangeRate = 1 } }));
        // Opening plan creation for a provider that has a linked form preselects that form.
        Assert.Contains($"<option selected=\"selected\" value=\"{PreAuthorizationForm}\">", await client.GetStringAsync("/CoveragePlan/Create?ProviderId=" + provider));

        var gold = await PlanAsync(client, provider, "Gold");
        await PlanAsync(client, provider, "Bronze");
        // A plan under another provider must stay out of this provider's lists.
        await PlanAsync(client, other, "Elsewhere");
        // The main price list named System Default is looked up by name and then used as the
        // parent price list in the update.
        var systemDefault = Id(await CallOkAsync(client, "main-price-list/get-main-price-list-by-name", new { name = "System Default" }));
        // Currency, branches, parent price list and lock are set in one update, and the edit page
        // below must preselect each of them.
        await CallOkAsync(client, "coverage-plan/update", new
        {
            id = gold,
            input = new { name = "Gold", insuranceProviderId = provider, currencyId = currency, branchIds = new[] { branch }, parentCoveragePlan = new { priceListId = systemDefault }, lockSynchronization = true }
        });

        Assert.Contains("Edited: Gold", await client.GetStringAsync($"/CoveragePlan/CoveragePlanLogs?Id={gold}&Name=Gold"));
        var list = await CallOkAsync(client, "coverage-plan/get-list", new { input = new { insuranceProviderId = provider, maxResultCount = 10 } });
        // The list is filtered by provider, so the other provider's plan is absent; Bronze comes
        // before Gold although it was created later.
        Assert.Equal(["Bronze", "Gold"], Names(list));
        var edit = await client.GetStringAsync("/CoveragePlan/Edit?Id=" + gold);
        Assert.Contains($"<option selected=\"selected\" value=\"{branch}\">Plan branch</option>", edit);
        Assert.Contains($"<option selected=\"selected\" value=\"{currency}\">Dollar</option>", edit);
        Assert.Contains($"<option selected=\"selected\" value=\"{systemDefault}\">System Default</option>", edit);
        // The select-two lookup by provider gives the same two names, read from the text property.
        Assert.Equal(["Bronze", "Gold"], Names(await CallOkAsync(client, "coverage-plan/get-coverage-plans-select-two-list-by-provider-id", new { insuranceProviderId = provider }), "text"));
    }

    [Fact]
    public async Task Coverage_plan_services_are_added_and_edited_under_both_lock_states_and_uploaded()
    {
        var client = await factory.SignedInClientAsync();
        var provider = await ProviderAsync(client, "Servicer");
        // Two plans that differ only in the lock flag let the edit path be checked in both lock
        // states.
        var open = await PlanAsync(client, provider, "Open");
        var locked = await PlanAsync(client, provider, "Locked", true);
        // The service is created pointing at the locked plan with a random main price list id; the
        // locked plan's list is later expected to hold a row for it.
        var service = Id(await CallOkAsync(client, "service-service/create", new
        {
            input = new { name = "Ferritin", code = "FER", price = 30, mainPriceListId = Guid.NewGuid(), coveragePlanId = locked, flags = new { }, serviceQuestions = Array.Empty<object>() }
        }));
        // The open plan's create modal offers the new service by name.
        Assert.Contains(">Ferritin</option>", await client.GetStringAsync("/CoveragePlan/Services/CreateModal?CoveragePlanId=" + open));
        // The shares agree with the price: a patient price of 6 out of 30 is 20 percent and an
        // insurance price of 24 is 80 percent.
        var share = new { serviceId = service, servicePrice = 30, patientPrice = 6, patientPercentage = 20, insuranceCoveragePrice = 24, insuranceCoveragePercentage = 80 };
        var row = Id(await CallOkAsync(client, "coverage-plan-service/create", new { coveragePlanId = open, input = share }));
        // Adding the same service to the same plan a second time is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await CallAsync(client, "coverage-plan-service/create", new { coveragePlanId = open, input = share })).Status);

        var openEdit = await client.GetStringAsync($"/CoveragePlan/Services/EditModal?CoveragePlanServiceId={row}&CoveragePlanId={open}");
        // The stored patient price is rendered into a hidden field with five decimal places, as
        // 6.00000.
        Assert.Contains("type=\"hidden\" name=\"Service.PatientPrice\" id=\"patientPrice\" value=\"6.00000\"", openEdit);
        // The with expression repeats the values already sent, so this update changes nothing and
        // must still succeed.
        await CallOkAsync(client, "coverage-plan-service/update", new { id = row, input = share with { patientPrice = 6, servicePrice = 30 } });

        // In the locked plan the row came from a main price list: its service price is read-only and kept.
        var lockedRow = Id((await CallOkAsync(client, "coverage-plan-service/get-list", new { input = new { coveragePlanId = locked, maxResultCount = 10 } })).GetProperty("items")[0]);
        // In the locked plan's edit modal the service price input carries a readonly attribute.
        Assert.Matches("id=\"servicePrice\"[^>]*readonly", await client.GetStringAsync($"/CoveragePlan/Services/EditModal?CoveragePlanServiceId={lockedRow}&CoveragePlanId={locked}"));
        // The request tries a service price of 99 together with new shares and refund settings.
        var updated = await CallOkAsync(client, "coverage-plan-service/update", new { id = lockedRow, input = new { servicePrice = 99, patientPrice = 3, patientPercentage = 10, insuranceCoveragePrice = 27, insuranceCoveragePercentage = 90, refundable = true, refundablePercentage = 50 } });
        // The reply keeps the price at 30 while taking the insurance price of 27 and the
        // refundable flag from the request, so only the price is held back.
        Assert.Equal((30m, 27m, true), (updated.GetProperty("servicePrice").GetDecimal(), updated.GetProperty("insuranceCoveragePrice").GetDecimal(), updated.GetProperty("refundable").GetBoolean()));

        // The upload sets the named plan's service; a row naming another provider's plan changes nothing.
        var sheet = new MemoryStream();
        // MiniExcel writes the typed rows to the stream as a sheet; the first row names this
        // provider's open plan and service code FER with a 50/50 split and taxable set.
        sheet.SaveAs(new[]
        {
            new CoveragePlanServiceSheetRow { InsuranceProvider = "Servicer", CoveragePlan = "Open", ServiceCode = "FER", ServicePrice = 30, PatientPrice = 15, PatientPercentage = 50, InsuranceCoveragePrice = 15, InsuranceCoveragePercentage = 50, Taxable = true },
            new CoveragePlanServiceSheetRow { InsuranceProvider = "Nobody", CoveragePlan = "Locked", ServiceCode = "FER", ServicePrice = 1 }
        });
        // The sheet bytes are posted as the FormFile part of the upload form with no other fields;
        // 200 is expected even though the second row names a provider that does not exist.
        Assert.Equal(HttpStatusCode.OK, (await PostModalAsync(client, "/CoveragePlan/Upload", [], ("FormFile", "plans.xlsx", sheet.ToArray()))).StatusCode);
        var rows = await CallOkAsync(client, "coverage-plan-service/get-list", new { input = new { coveragePlanId = open, maxResultCount = 10 } });
        // The open plan's only row now holds the patient price of 15 and the taxable flag from the
        // sheet.
        Assert.Equal((15m, true), (rows.GetProperty("items")[0].GetProperty("patientPrice").GetDecimal(), rows.GetProperty("items")[0].GetProperty("taxable").GetBoolean()));
        // The locked plan's row still has its price of 30, not the 1 from the second sheet row.
        Assert.Equal(30m, (await CallOkAsync(client, "coverage-plan-service/get", new { id = lockedRow })).GetProperty("servicePrice").GetDecimal());
    }

    [Fact]
    public async Task Branches_list_create_with_a_default_provider_and_edit_choosing_provider_then_plan()
    {
        var client = await factory.SignedInClientAsync();
        var provider = await ProviderAsync(client, "Brancher");
        // The branch create modal lists providers, so the provider made here appears as an option.
        Assert.Contains(">Brancher</option>", await client.GetStringAsync("/Branch/CreateModal"));
        // One branch gets a default provider and the other gets none.
        var north = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "North", insuranceProviderId = provider } }));
        var south = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "South" } }));
        // A branch without linked plans shows a notice in its edit modal.
        Assert.Contains("no coverage plans are linked", await client.GetStringAsync("/Branch/EditModal?Id=" + south));
        // A branch created with a default provider has that provider preselected in its edit
        // modal.
        Assert.Contains($"<option selected=\"selected\" value=\"{provider}\">Brancher</option>", await client.GetStringAsync("/Branch/EditModal?Id=" + north));

        // The plan is linked to the branch at creation through the params branch ids, while the
        // second plan is linked to no branch.
        var plan = await PlanAsync(client, provider, "North plan", false, north);
        await PlanAsync(client, provider, "Unlinked plan");
        // The lookup filters by branch and provider together, so only the linked plan is offered.
        Assert.Equal(["North plan"], Names(await CallOkAsync(client, "branch/get-branch-coverage-plans-select-two-list-by-provider-id", new { branchId = north, insuranceProviderId = provider }), "text"));
        // After the branch stores the chosen plan, its edit modal preselects both the provider and
        // the plan.
        await CallOkAsync(client, "branch/update", new { id = north, input = new { name = "North", insuranceProviderId = provider, coveragePlanId = plan } });
        var edit = await client.GetStringAsync("/Branch/EditModal?Id=" + north);
        Assert.Contains($"<option selected=\"selected\" value=\"{provider}\">Brancher</option>", edit);
        Assert.Contains($"<option selected=\"selected\" value=\"{plan}\">North plan</option>", edit);
        // The filter text nor matches only North among the names; the large page size keeps other
        // tests' branches from pushing it out of the page.
        var list = await CallOkAsync(client, "branch/get-list", new { input = new { filter = "nor", maxResultCount = 1000 } });
        Assert.Equal(["North"], Names(list));
    }

    [Fact]
    public async Task Branch_coverage_plans_link_two_unlink_one_and_link_all()
    {
        var client = await factory.SignedInClientAsync();
        var provider = await ProviderAsync(client, "Linker");
        var branch = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "Linked branch" } }));
        // The tuple creates the two plans in order, Plan A first.
        var (a, b) = (await PlanAsync(client, provider, "Plan A"), await PlanAsync(client, provider, "Plan B"));
        // Before any link the coverage plans page holds an option with the value null.
        Assert.Contains("value=\"null\"", await client.GetStringAsync($"/Branch/CoveragePlans?BranchId={branch}"));
        // Local helper fetches every plan of the provider with its linked flag and returns the
        // names of those linked to this branch.
        async Task<string[]> LinkedAsync() => (await CallOkAsync(client, "branch/get-branch-provider-plans", new { branchId = branch, insuranceProviderId = provider }))
            .EnumerateArray().Where(x => x.GetProperty("linked").GetBoolean()).Select(x => x.GetProperty("name").GetString()).ToArray();

        // Each link call sends the full set of plans for the provider; the later call with only
        // Plan B leaves Plan A unlinked, so the call replaces the set rather than adding to it.
        await CallOkAsync(client, "branch/link-coverage-plans", new { branchId = branch, input = new { insuranceProviderId = provider, coveragePlanIds = new[] { a, b } } });
        Assert.Equal(["Plan A", "Plan B"], await LinkedAsync());
        // The link is visible from the plan's side too, in the branchIds returned for update.
        Assert.Contains(branch, (await CallOkAsync(client, "coverage-plan/get-for-update", new { id = a })).GetProperty("branchIds").EnumerateArray().Select(x => x.GetString()));
        await CallOkAsync(client, "branch/link-coverage-plans", new { branchId = branch, input = new { insuranceProviderId = provider, coveragePlanIds = new[] { b } } });
        Assert.Equal(["Plan B"], await LinkedAsync());

        var lonely = await ProviderAsync(client, "Unlinked provider");
        await PlanAsync(client, lonely, "Lonely plan");
        // A provider whose plans aren't linked to the branch is missing from the branch's provider
        // lookup until linkToAllPricePlans is set, after which it appears and the page shows the
        // box checked.
        Assert.DoesNotContain("Unlinked provider", Names(await CallOkAsync(client, "branch/get-branch-insurance-providers-select-two-list", new { branchId = branch }), "text"));
        await CallOkAsync(client, "branch/link-coverage-plans", new { branchId = branch, input = new { linkToAllPricePlans = true } });
        Assert.Contains("Unlinked provider", Names(await CallOkAsync(client, "branch/get-branch-insurance-providers-select-two-list", new { branchId = branch }), "text"));
        Assert.Contains("id=\"LinkToAllPricePlans\" checked=\"checked\"", await client.GetStringAsync($"/Branch/CoveragePlans?BranchId={branch}"));
    }

    [Fact]
    public async Task Branch_HIS_locations_list_create_and_edit()
    {
        var client = await factory.SignedInClientAsync();
        var branch = Id(await CallOkAsync(client, "branch/create", new { input = new { name = "HIS branch" } }));
        // Local helper saves a HIS location for the branch; id 0 creates a new one, a stored id
        // updates that one, and the reply carries the id as a number.
        async Task<JsonElement> SaveAsync(long id, string name, int priority)
            => await CallOkAsync(client, "branch/save-branch-his-location", new { id, input = new { branchId = branch, hisLocationName = name, priority } });
        // The first location gets priority 2 and the second priority 1.
        var first = (await SaveAsync(0, "Ward 1", 2)).GetProperty("id").GetInt64();
        await SaveAsync(0, "Ward 2", 1);
        Assert.Contains("value=\"Ward 1\"", await client.GetStringAsync($"/Branch/HISLocations/CreateUpdateHISLocation?BranchId={branch}&Id={first}"));
        // The first location is renamed and its priority raised to 3.
        await SaveAsync(first, "Ward 1A", 3);
        var page = await client.GetStringAsync($"/Branch/HISLocations?BranchId={branch}&BranchName=HIS");
        // On the list page the location with priority 1 appears before the one with priority 3, so
        // rows come in ascending priority.
        Assert.True(page.IndexOf("Ward 2", StringComparison.Ordinal) < page.IndexOf("Ward 1A", StringComparison.Ordinal));
    }
}
