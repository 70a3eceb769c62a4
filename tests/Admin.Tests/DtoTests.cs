/*
 * Pins the GPS distance helper and the name properties of the customer, user and log DTOs against
 * hand-worked values.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using RALLAVIA.Admin.ServiceModel.GPS;

namespace Admin.Tests;

public class DtoTests
{
    [Fact]
    public void DistancesFollowTheGreatCircleInKilometres()
    {
        // A quarter of the equator gives 10000 km, so the helper takes the Earth's circumference
        // as exactly 40000 km. The check holds to 6 decimals.
        Assert.Equal(10000, TrackingHelper.CalculateDistance(0, 0, 0, 90), 6);
        // Across the date line the short way round: 2 degrees, not 358.
        Assert.Equal(40000.0 * 2 / 360, TrackingHelper.CalculateDistance(0, 179, 0, -179), 6);
        Assert.Equal(0, TrackingHelper.CalculateDistance(52.09, 5.12, 52.09, 5.12));

        var path = new[] { new Location { Latitude = 0, Longitude = 0 }, new Location { Latitude = 0, Longitude = 90 }, new Location { Latitude = 90, Longitude = 90 } };
        // The path overload sums its legs: from the equator to 90 degrees east is 10000 km, and
        // from there up to the pole is another 10000.
        Assert.Equal(20000, TrackingHelper.CalculateDistance(path), 6);
        // A single point has no legs, so the distance is 0.
        Assert.Equal(0, TrackingHelper.CalculateDistance(path[0]));
    }

    [Fact]
    public void CustomerNamesAreBuiltForLettersAndAddresses()
    {
        var title = new Title { LetterStart = "Geachte heer", ShortAttention = "Dhr." };
        var customer = new Customer { FirstName = "Jan", Initials = "J.", NamePrefix = "van", LastName = "Dijk", FullName = "Jan van Dijk", Title = title };

        Assert.Equal("Geachte heer van Dijk", customer.SalutationName);
        Assert.Equal("Dhr. Jan van Dijk", customer.AttentionName);
        Assert.Equal("Dhr. Jan van Dijk", customer.FullNameWithTitle);

        customer.FirstName = null;
        // Without a first name, the attention line falls back to the initials.
        Assert.Equal("Dhr. J. van Dijk", customer.AttentionName);

        var plain = new Customer { LastName = "Dijk", FullName = "Jan Dijk" };
        // With no title, the salutation and attention lines are the bare last name, and
        // FullNameWithTitle is FullName alone.
        Assert.Equal("Dijk", plain.SalutationName);
        Assert.Equal("Dijk", plain.AttentionName);
        Assert.Equal("Jan Dijk", plain.FullNameWithTitle);

        Assert.Equal("Jan Smit", new User { FirstName = "Jan", LastName = "Smit" }.FullName);
    }

    [Fact]
    public void LogEntriesNameTheCustomerWithTheEmailOnlyBesideAName()
    {
        Assert.Equal("jan (jan@example.nl)", new CustomerLogSmall { CustomerDisplayName = "jan", CustomerEmail = "jan@example.nl" }.CustomerName);
        Assert.Equal("jan", new CustomerLogForSelect { CustomerDisplayName = "jan" }.CustomerName);
        Assert.Equal("", new CustomerLogForSelect().CustomerName);
        // With no name, CustomerLogForSelect gives an empty string, while CustomerLogSmall gives
        // null when only the e-mail is set.
        Assert.Null(new CustomerLogSmall { CustomerEmail = "jan@example.nl" }.CustomerName);
    }
}
