<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Home Page</title></head>
<body>
    <h1>Pharmacy management services</h1>
    <p>The Web API answers at {controller}/{action} and api/{controller}/{action}/{id}.</p>
</body>
</html>
