global using Gps = RALLAVIA.Admin.ServiceModel.GPS.TrackingHelper;
global using Profile = RALLAVIA.Common.DTO.Profile;
